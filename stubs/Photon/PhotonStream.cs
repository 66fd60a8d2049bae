// Stand-in for Photon PUN (this machine the only client): the serialize stream (values in order over a queue) and the message info.
using System.Collections.Generic;
using UnityEngine;

public class PhotonStream
{
    private readonly bool write;
    private readonly Queue<object> data = new Queue<object>();

    /// <summary>A writing stream starts empty; a reading stream reads incomingData in order (e.g. another stream's ToArray()).</summary>
    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        if (incomingData != null) foreach (object o in incomingData) data.Enqueue(o);
    }

    public bool isWriting { get { return write; } }
    public bool isReading { get { return !write; } }

    public void SendNext(object obj)
    {
        if (!write) { Debug.LogError("Error: you cannot write/send to this stream that you are reading!"); return; }
        data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        if (write) { Debug.LogError("Error: you cannot read this stream that you are writing!"); return null; }
        return data.Dequeue();
    }

    public object[] ToArray() { return data.ToArray(); }
}

public struct PhotonMessageInfo
{
    private readonly double time;
    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;

    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
    {
        sender = player;
        time = timestamp;
        photonView = view;
    }

    public double timestamp { get { return time; } }
}
