// Stand-in for Photon PUN (this machine the only client): PhotonView (ids, owner, RPCs run locally, those for the others
// kept; observed components serialized for writing; a test hands what they wrote to a copy's, which read it),
// Photon.MonoBehaviour, [PunRPC] and PhotonTargets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        private PhotonView pvCache;

        public PhotonView photonView
        {
            get
            {
                if (pvCache == null) pvCache = PhotonView.Get(this);
                return pvCache;
            }
        }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonView : Photon.MonoBehaviour
{
    [SerializeField] private int viewIdField;
    public int ownerId;
    [SerializeField] internal int instantiationId;
    /// <summary>The components whose OnPhotonSerializeView is called (writing) while this view is mine and in a room.</summary>
    public List<Component> ObservedComponents = new List<Component>();
    private float nextSerialize;

    /// <summary>Stand-in only: what the observed components last wrote, the packet the other clients would get.</summary>
    public object[] sentData { get; private set; }

    /// <summary>Stand-in only: the RPCs sent to the others (which go nowhere here), each its method's name, then its arguments.</summary>
    public List<object[]> sentRpcs { get; } = new List<object[]>();

    /// <summary>ownerId * 1000 + a number; setting it sets ownerId. A view without one gets a scene id (owner 0) in Awake.</summary>
    public int viewID
    {
        get { return viewIdField; }
        set { viewIdField = value; ownerId = value / PhotonNetwork.MAX_VIEW_IDS; }
    }

    public bool isMine { get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); } }
    public PhotonPlayer owner { get { return PhotonPlayer.Find(ownerId); } }
    public object[] instantiationData { get { return PhotonNetwork.FetchInstantiationData(instantiationId); } }

    public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

    private void Awake()
    {
        if (viewIdField == 0) viewID = PhotonNetwork.AllocateSceneViewID();
    }

    private void Update()
    {
        if (!PhotonNetwork.inRoom || !isMine || ObservedComponents == null || ObservedComponents.Count == 0) return;
        if (Time.time < nextSerialize) return;
        nextSerialize = Time.time + 1f / PhotonNetwork.SerializeRate;
        PhotonStream stream = new PhotonStream(true, null);
        PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        foreach (Component c in ObservedComponents.ToArray())
        {
            UnityEngine.MonoBehaviour mb = c as UnityEngine.MonoBehaviour;
            if (mb != null) PunMessages.Call(mb, "OnPhotonSerializeView", new object[] { stream, info });
        }
        sentData = stream.ToArray();
    }

    /// <summary>Stand-in only: a packet from this view's owner on another client; the observed components read it in order.</summary>
    public void ReceiveData(object[] data, PhotonPlayer sender)
    {
        PhotonStream stream = new PhotonStream(false, data);
        PhotonMessageInfo info = new PhotonMessageInfo(sender, PhotonNetwork.time, this);
        foreach (Component c in ObservedComponents.ToArray())
        {
            UnityEngine.MonoBehaviour mb = c as UnityEngine.MonoBehaviour;
            if (mb != null) PunMessages.Call(mb, "OnPhotonSerializeView", new object[] { stream, info });
        }
    }

    /// <summary>All, AllBuffered, AllViaServer, AllBufferedViaServer and MasterClient run at once here; Others go nowhere (kept in sentRpcs).</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.CanSendRpc(methodName)) return;
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
        {
            List<object> sent = new List<object> { methodName };
            sent.AddRange(parameters ?? new object[0]);
            sentRpcs.Add(sent.ToArray());
            return;
        }
        ExecuteRpc(methodName, parameters);
    }

    /// <summary>Runs at once when the target is the local player; other players are not here.</summary>
    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (!PhotonNetwork.CanSendRpc(methodName)) return;
        if (targetPlayer == null)
        {
            Debug.LogError("RPC can't be sent to target PhotonPlayer being null! Did not send \"" + methodName + "\" call.");
            return;
        }
        if (targetPlayer.ID == PhotonNetwork.player.ID) ExecuteRpc(methodName, parameters);
    }

    private void ExecuteRpc(string methodName, object[] args)
    {
        if (args == null) args = new object[0];
        PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        int receivers = 0, named = 0;
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (mb == null) continue;
            object[] call;
            MethodInfo m = FindRpc(mb.GetType(), methodName, args, info, ref named, out call);
            if (m == null) continue;
            receivers++;
            try
            {
                IEnumerator routine = m.Invoke(mb, call) as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
            }
        }
        if (receivers > 0) return;
        string types = string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.GetType().Name));
        if (named == 0)
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + types);
        else
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" that takes " + args.Length + " argument(s): " + types);
    }

    private static MethodInfo FindRpc(Type type, string name, object[] args, PhotonMessageInfo info, ref int named, out object[] call)
    {
        call = null;
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition || !m.IsDefined(typeof(PunRPC), true)) continue;
                named++;
                call = MatchArgs(m.GetParameters(), args, info);
                if (call != null) return m;
            }
        return null;
    }

    /// <summary>The call's arguments when they fit the parameters; a last PhotonMessageInfo parameter gets the sender and time.</summary>
    private static object[] MatchArgs(ParameterInfo[] ps, object[] args, PhotonMessageInfo info)
    {
        int n = ps.Length;
        if (n == 1 && ps[0].ParameterType == typeof(object[])) return new object[] { args };
        bool withInfo = n > 0 && ps[n - 1].ParameterType == typeof(PhotonMessageInfo);
        int count = withInfo ? n - 1 : n;
        if (args.Length != count) return null;
        object[] call = new object[n];
        for (int i = 0; i < count; i++)
        {
            object v = args[i];
            Type pt = ps[i].ParameterType;
            if (v != null && !pt.IsInstanceOfType(v))
            {
                if (pt.IsEnum && Enum.GetUnderlyingType(pt) == v.GetType()) v = Enum.ToObject(pt, v);
                else return null;
            }
            call[i] = v;
        }
        if (withInfo) call[n - 1] = info;
        return call;
    }
}
