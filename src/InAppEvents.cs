/*
 * Event payloads that InAppManager publishes when store initialization finishes:
 * InAppNotSupportedEvent carries the failure reason, and InAppProductSuccessEvent carries the
 * loaded product details. InAppProductFailedEvent holds an array of error strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InAppNotSupportedEvent
{
    private string errorCode;
    public InAppNotSupportedEvent(string errorCode)
    {
        this.errorCode = errorCode;
    }
    public String ErrorCode
    {
        get { return errorCode; }
    }

}
public class InAppProductFailedEvent
{
    private String[] errors;
    public InAppProductFailedEvent(String[] errors)
    {
        this.errors = errors;
    }
    public String[] Errors
    {
        get { return errors; }
    }

}

public class InAppProductSuccessEvent
{
    private List<InAppProductDetail> products = new List<InAppProductDetail>();

    public InAppProductSuccessEvent(InAppProductDetail[] products)
    {
        // AddRange copies the elements, so later changes to the caller's array don't affect this
        // event.
        this.products.AddRange(products);
    }

    /// <summary>
    /// Returns null when nothing matches. Ids are compared by reference, which works because each
    /// InAppProductId is a single static instance.
    /// </summary>
    public InAppProductDetail GetProduct(InAppProductId productId) { return products.Find(product => product.Id == productId); }

    public InAppProductDetail[] GetAllProducts() { return products.ToArray(); }
}
