// Stand-in for Photon PUN (this machine the only client): sends PUN's callbacks by name to the active behaviours, on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

internal static class PunMessages
{
    /// <summary>Bumped by Disconnect and Reset, so replies still on their way are dropped.</summary>
    internal static int generation;
    private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

    /// <summary>Runs the action on a later frame (EngineLoop.Post) unless the connection was reset meanwhile.</summary>
    public static void Later(Action action)
    {
        int gen = generation;
        EngineLoop.Post(delegate { if (gen == generation) action(); });
    }

    /// <summary>Sends a callback with no argument (arg null) or with the one argument arg, on a later frame.</summary>
    public static void Post(string name, object arg)
    {
        Later(delegate { SendToAll(name, arg); });
    }

    public static void SendToAll(string name, object arg)
    {
        object[] args = arg == null ? new object[0] : new object[] { arg };
        List<UnityEngine.MonoBehaviour> targets = new List<UnityEngine.MonoBehaviour>();
        if (PhotonNetwork.SendMonoMessageTargets != null)
        {
            foreach (GameObject go in PhotonNetwork.SendMonoMessageTargets)
                if (go != null && go.activeInHierarchy) targets.AddRange(go.GetComponents<UnityEngine.MonoBehaviour>());
        }
        else targets.AddRange(UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>());
        foreach (UnityEngine.MonoBehaviour mb in targets) if (mb != null) Call(mb, name, args);
    }

    /// <summary>Calls the method of that name taking args.Length parameters (else none), most-derived first, private included.</summary>
    public static bool Call(UnityEngine.MonoBehaviour mb, string name, object[] args)
    {
        MethodInfo m = Find(mb.GetType(), name, args.Length);
        if (m == null && args.Length > 0) m = Find(mb.GetType(), name, 0);
        if (m == null) return false;
        try
        {
            IEnumerator routine = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args) as IEnumerator;
            if (routine != null) mb.StartCoroutine(routine);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        catch (ArgumentException e) { Debug.LogException(e); }
        return true;
    }

    private static MethodInfo Find(Type type, string name, int count)
    {
        string key = type.AssemblyQualifiedName + ":" + name + ":" + count;
        MethodInfo found;
        if (cache.TryGetValue(key, out found)) return found;
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour) && found == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == count) { found = m; break; }
        cache[key] = found;
        return found;
    }

    /// <summary>PUN's check-and-swap: every expected key must hold its expected value.</summary>
    public static bool Expected(Hashtable current, Hashtable expectedValues)
    {
        if (expectedValues == null) return true;
        foreach (KeyValuePair<object, object> kv in expectedValues)
            if (!Equals(current[kv.Key], kv.Value)) return false;
        return true;
    }

    /// <summary>Applies the string-keyed entries (null removes) and returns them as the changed properties.</summary>
    public static Hashtable Merge(Hashtable target, Hashtable changes)
    {
        Hashtable changed = new Hashtable();
        foreach (KeyValuePair<object, object> kv in changes)
        {
            if (!(kv.Key is string)) continue;
            changed[kv.Key] = kv.Value;
            if (kv.Value == null) target.Remove(kv.Key);
            else target[kv.Key] = kv.Value;
        }
        return changed;
    }
}
