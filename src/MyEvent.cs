/*
 * An empty class; EventPublisher.Publish takes any object, so an instance can be published.
 */
using UnityEngine;

public class MyEvent
{
}
