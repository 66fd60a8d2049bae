/*
 * Marks the methods that EventPublisher.Register subscribes to events.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class EventListener : Attribute
{
}
