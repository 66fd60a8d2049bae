/*
 * One backend config entry with string, number and boolean slots; Value<T> returns the slot
 * matching T.
 */
using System;

public class GameConfig
{
    public String Key { get; set; }
    public String StringValue { get; set; }
    public float NumberValue { get; set; }
    public bool BooleanValue { get; set; }

    public T Value<T>() 
    {
        if (typeof(T) == typeof(String))
        {
            return (T) Convert.ChangeType(StringValue, typeof(String));
        } 
        else if (typeof(T) == typeof(int))
        {
            // Convert rounds the float to the nearest integer, with ties going to even: 2.5 gives
            // 2 and 2.7 gives 3.
            return (T)Convert.ChangeType(NumberValue, typeof(int));
        }
        else if (typeof(T) == typeof(float))
        {
            return (T)Convert.ChangeType(NumberValue, typeof(float));
        }
        else if (typeof(T) == typeof(bool))
        {
            return (T)Convert.ChangeType(BooleanValue, typeof(bool));
        }
        // Any other T, such as long or double, throws.
        throw new System.Exception("Unsupported game config type");
    }
}
