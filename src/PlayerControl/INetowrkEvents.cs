namespace PlayerControl
{
    /// <summary>
    /// A module with a section of the rig's network data: NetworkModule has it fill the section
    /// before a send and read it after a receive.
    /// </summary>
    public interface INetowrkEvents
    {
        void OnNetworkDataRecived(NetworkDataContainer dataContainer);
        void OnNetworkDataSend(NetworkDataContainer dataContainer);
    }
}
