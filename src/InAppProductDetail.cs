/*
 * Holds one store product as loaded at initialization: its id, the localized price text and title
 * for display, and PriceValue as a decimal for arithmetic.
 */
using System;

public class InAppProductDetail
{
    private InAppProductId id;
    private String price;
    private String title;
    private decimal priceValue;
    public InAppProductDetail(InAppProductId id, String price, String title, decimal priceValue)
    {
        this.id = id;
        this.price = price;
        this.title = title;
        this.priceValue = priceValue;
    }
    public String Price
    {
        get { return price; }
    }
    public InAppProductId Id
    {
        get { return id; }
    }
    public String Title
    {
        get { return title; }
    }
    public decimal PriceValue
    {
        get { return priceValue; }
    }
}
