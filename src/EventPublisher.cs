/*
 * Provides a static, reflection-based event bus. Register files each public one-parameter method
 * that carries the EventListener attribute under its parameter type, together with the object it
 * belongs to. Publish finds the list for the event's exact runtime type and invokes every filed
 * method with the event. Registrations stay in the one shared dictionary, so registering the same
 * object twice makes each of its methods run twice.
 */
using System;
using System.Collections.Generic;

public static class EventPublisher
{
    private const string TAG = "EventPublisher";

    private static Dictionary<Type, List<EventListenerMethod>> register = new Dictionary<Type, List<EventListenerMethod>>();

    public static void Register(object src)
    {
        // GetMethods returns only public methods, inherited ones included, so a non-public method
        // with the attribute is never registered.
        Array.ForEach(src.GetType().GetMethods(), methodInfo =>
        {
            if (methodInfo.IsDefined(typeof(EventListener), true)) {
                var parameters = methodInfo.GetParameters();
                // Publish passes one argument, so only a method with one parameter is registered.
                if (parameters.Length > 1 || parameters.Length == 0)
                {
                    return;
                }
                var eventType = parameters[0].ParameterType;
                List<EventListenerMethod> eventListenerMethods = null;
                register.TryGetValue(eventType, out eventListenerMethods);
                if (eventListenerMethods == null)
                {
                    eventListenerMethods = new List<EventListenerMethod>();
                    register.Add(eventType, eventListenerMethods);
                }
                eventListenerMethods.Add(new EventListenerMethod(src, methodInfo));
            }
        });
    }

    public static void Publish(object e)
    {
        List<EventListenerMethod> eventListenerMethods = null;
        // The lookup uses the exact runtime type, so an event whose class derives from a
        // listener's parameter type does not reach that listener. A null event throws here, before
        // any listener runs.
        register.TryGetValue(e.GetType(), out eventListenerMethods);
        if (eventListenerMethods != null)
        {
            eventListenerMethods.ForEach(eventListener => {
                // Each call is guarded on its own, so an exception from one listener is logged and
                // the later listeners still run.
                try
                {
                    Log.Info(TAG, "Publishing event " + e + " To (" + eventListener + ")");
                    eventListener.MethodInfo.Invoke(eventListener.Src, new object[] { e });
                }
                catch (Exception ex)
                {
                    Log.Error(TAG, ex);
                }
            });
        }
    }

    private class EventListenerMethod
    {
        private object src;
        private System.Reflection.MethodInfo methodInfo;

        public EventListenerMethod(object src, System.Reflection.MethodInfo methodInfo)
        {
            this.src = src;
            this.methodInfo = methodInfo;
        }

        public System.Reflection.MethodInfo MethodInfo
        {
            get { return methodInfo; }
        }

        public object Src
        {
            get { return src; }
        }
    }

}
