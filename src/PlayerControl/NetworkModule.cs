/*
 * Bridges Photon's per-object serialization and the player's modules. On Awake, every component on
 * the object that implements INetowrkEvents is subscribed to the local send and receive events.
 * When writing, subscribers first fill the shared NetworkDataContainer. It is then written as a
 * block count, followed by each block's header, value count and values. When reading, that layout
 * is parsed back into the container, reusing blocks by header and replacing their values, and
 * subscribers are then notified.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;
using System.Linq;

namespace PlayerControl
{
    public class NetworkModule : Photon.MonoBehaviour
    {
        public delegate void NetworkEvent(NetworkDataContainer dataContainer);

        /// <summary>
        /// The public events forward to the instance delegates, so outside subscribers join the
        /// same invocation lists as the components wired up in Awake.
        /// </summary>
        public event NetworkEvent OnSendData
        {
            add
            {
                OnSendDataLocal += value;
            }

            remove
            {
                OnSendDataLocal -= value;
            }
        }

        public event NetworkEvent OnRecieveData
        {
            add
            {
                OnRecieveDataLocal += value;
            }

            remove
            {
                OnRecieveDataLocal -= value;
            }
        }

        static NetworkEvent OnSendDataInternal;
        static NetworkEvent OnRecieveDataInternal;

        public NetworkDataContainer networkDataContainer = new NetworkDataContainer();

        /// <summary>
        /// Each delegate starts with an empty handler, so invoking it never meets null, even with
        /// no subscribers.
        /// </summary>
        NetworkEvent OnSendDataLocal = delegate (NetworkDataContainer a) { return; };
        NetworkEvent OnRecieveDataLocal = delegate (NetworkDataContainer a) { return; };

        private ControlModule controlModule;
        private CharacterController characterController;

        private Vector3 pos = Vector3.zero;
        private Vector3 rot = Vector3.zero;
        private Vector3 velocity = Vector3.zero;
        private Vector3 estimtedPos = Vector3.zero;
        private bool isNewPack;

        void Awake()
        {
            controlModule = GetComponent<ControlModule>();
            characterController = GetComponent<CharacterController>();
            estimtedPos = transform.position;

            var eventFills = GetComponents<INetowrkEvents>();

            foreach (var item in eventFills)
            {
                OnRecieveDataLocal += item.OnNetworkDataRecived;
                OnSendDataLocal += item.OnNetworkDataSend;
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                // Subscribers must run before the count is written, since they may add blocks to
                // the container.
                OnSendDataLocal(networkDataContainer);

                stream.SendNext(networkDataContainer.dataList.Count);

                foreach (var dataItem in networkDataContainer.dataList)
                {
                    stream.SendNext(dataItem.header);
                    stream.SendNext(dataItem.datalist.Count);

                    foreach (var item in dataItem.datalist)
                    {
                        stream.SendNext(item);
                    }
                }
            }
            else
            {
                // Reads in exactly the order written above; any change to the write layout must be
                // mirrored here.
                var dataCount = (int)stream.ReceiveNext();

                for (int i = 0; i < dataCount; i++)
                {
                    var header = (string)stream.ReceiveNext();

                    var data = networkDataContainer.GetData(header);

                    if (data == null)
                    {
                        data = new NetworkDataContainer.NetworkData();
                        data.header = header;

                        networkDataContainer.AddData(data);
                    }

                    // Clearing replaces rather than appends, so a block holds only the latest
                    // packet's values; blocks absent from this packet keep their old values.
                    data.datalist.Clear();

                    var datalistCount = (int)stream.ReceiveNext();

                    for (int j = 0; j < datalistCount; j++)
                    {
                        data.datalist.Add(stream.ReceiveNext());
                    }
                }
                OnRecieveDataLocal(networkDataContainer);
            }
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
