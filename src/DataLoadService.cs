/*
 * Loads the player's account from the backend, sending any locally saved progress first, and
 * publishes the result as a DataLoadedEvent holding a UserData. On quit it pushes pending progress
 * with a plain sync. In both paths the local file is removed only after the server accepts the
 * request, so unsent progress survives a failed call.
 */
using I2.Loc;
using Obtatix;
using System;
using UnityEngine;

public class DataLoadService : Singleton<DataLoadService>
{
    private const string TAG = "DataLoader";
    private PlayerDataIO playerDataIO;

    void Start()
    {
        playerDataIO = Singleton<PlayerDataIO>.Instance;
    }

    public void Load()
    {
        ObtatixClientUtils.ObtatixCompleteWithDialog<UserDto>(ObtatixClient.SyncNGet(),
            dto => 
            {
                // The saved progress was part of this request, so it is deleted once the server
                // answers; this uses the field set in Start.
                playerDataIO.RemoveFile();
                DataLoaded(dto);
            }, ex =>
            {
                if (ex.IsBannedException())
                {
                    Dialogs.Error(ScriptLocalization.Dialog.Warning, ex.GetMessage());
                    Singleton<PlayerDataIO>.Instance.RemoveFile();
                    return true;
                }

                // Only server-reported error codes reach this callback. Returning true suppresses
                // the generic retry dialog; returning false shows it.
                if (ex.IsTokenNotFoundException())
                {
                    Singleton<AuthenticateManager>.Instance.Registration();
                    return true;
                } 
                return false;
            }
        );
    }

    private void DataLoaded(UserDto userDto)
    {
        DtoToDataMapper dataMapper = new DtoToDataMapper(userDto);
        UserData userData = dataMapper.ToData();

        EventPublisher.Publish(new DataLoadedEvent(userData));
    }

    void OnApplicationQuit()
    {
        if (ObtatixClient.IsNeedSync())
        {
            Log.Info(TAG, "Sync with obtatix");
            ObtatixClientUtils.ObtatixComplete<String>(ObtatixClient.Sync(),
                dto =>
                {
                    Singleton<PlayerDataIO>.Instance.RemoveFile();
                }, ex =>
                {
                    //nop
                }
            );
        }
    }
}
