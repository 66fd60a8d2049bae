/*
 * Holds game configuration values keyed by name for typed lookup. Each DataLoadedEvent rebuilds
 * the dictionary from the event's UserData and then publishes GameConfigReadyEvent, so listeners
 * to that event can read configs. Until the first load the dictionary is null and every getter
 * returns its default.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfigService : Singleton<GameConfigService>
{
    private Dictionary<string, GameConfig> gameConfigs;
    private const string TAG = "GameConfigService";

    // Use this for initialization
    void Awake()
    {
        EventPublisher.Register(this);
    }

    [EventListener]
    public void dataLoaded(DataLoadedEvent dataLoadedEvent)
    {
        // The dictionary is rebuilt on every load, so configs from an earlier load do not linger.
        // A key repeated in the list makes Dictionary.Add throw before the ready event is
        // published.
        gameConfigs = new Dictionary<string, GameConfig>();
        foreach (var config in dataLoadedEvent.UserData.GameConfigs)
        {
            gameConfigs.Add(config.Key, config);
        }

        EventPublisher.Publish(new GameConfigReadyEvent());
    }

    public bool IsAvailable()
    {
        // True only after at least one DataLoadedEvent has been handled.
        return gameConfigs != null;
    }

    public int GetIntConfig(string key)
    {
        return GetIntConfig(key, 0);
    }

    public int GetIntConfig(string key, int defaultValue)
    {
        return GetConfig(key, defaultValue);
    }

    public bool GetBoolConfig(string key, bool defaultValue)
    {
        return GetConfig(key, defaultValue);
    }

    public float GetFloatConfig(string key)
    {
        return GetConfig(key, 0.0f);
    }

    public string GetStringConfig(string key)
    {
        return GetConfig<string>(key, null);
    }

    /// <summary>
    /// Before data is loaded this returns defaultValue, so GetBoolConfig(key, true) gives true at
    /// that point.
    /// </summary>
    public T GetConfig<T>(string key, T defaultValue)
    {
        if(gameConfigs == null)
        {
            Log.Error(TAG, "Data not loaded");
            return defaultValue;
        }

        GameConfig config;
        if (gameConfigs.TryGetValue(key, out config))
        {
            return config.Value<T>();
        }

        return defaultValue;
    }
}
