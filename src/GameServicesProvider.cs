/*
 * Creates the game services object lazily on first query and caches it.
 */
using UnityEngine;

public class GameServicesProvider : Singleton<GameServicesProvider> {
    IGameServices instance;
    bool initialized = false;

    public bool IsGameServicesAvailable()
    {
        InitIfNeed();
        return instance != null;
    }

    public IGameServices GetGameServices()
    {
        InitIfNeed();
        return instance;
    }

    void InitIfNeed()
    {
        if (initialized) return;

        // Only Android gets an implementation; elsewhere it stays null, reported as unavailable.
        if (Application.platform == RuntimePlatform.Android)
        {
            instance = new GooglePlayGameServices();
        }

        initialized = true;
    }

}
