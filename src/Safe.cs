/*
 * Each class stores its value plus a random per-instance offset between -1000 and 999 and
 * subtracts the offset on every read.
 */
using System;
using UnityEngine;

public class SafeFloat
{
    private float offset;
    private float value;

    public SafeFloat() : this(0)
    {
    }

    public SafeFloat(float value)
    {
        // With offset 250 and value 3, the field holds 253, and GetValue returns 253 - 250 = 3.
        this.offset = new System.Random().Next(-1000, 1000);
        this.value = value + this.offset;
    }

    public float GetValue()
    {
        return value - offset;
    }

    public void SetValue(float value)
    {
        this.value = value + this.offset;
    }

    override
    public string ToString()
    {
        return GetValue().ToString();
    }

    public static SafeFloat operator +(SafeFloat f1, SafeFloat f2)
    {
        // The sum is built from the two plain values, so the result gets a fresh offset of its
        // own.
        return new SafeFloat(f1.GetValue() + f2.GetValue());
    }
}

public class SafeInt
{
    private int offset;
    private int value;

    public SafeInt() : this(0)
    {
    }

    public SafeInt(int value)
    {
        this.offset = new System.Random().Next(-1000, 1000);
        this.value = value + this.offset;
    }

    public int Value
    {
        get {
            return value - offset;
        }
        set {
            this.value = value + this.offset;
        }
    }

    override
    public string ToString()
    {
        return Value.ToString();
    }

}
