using System;

/// <summary>
/// A platform game service (Google Play Games, Game Center) that signs the player in and keeps
/// the session token in its cloud save.
/// </summary>
public interface IGameServices
{
    bool IsAuthenticated();
    void Authenticate(Action<bool> callback);
    void LoadUserId(Action<bool, string> callback);
    void SaveUserId(string sessionToken, Action<bool> callback);
    string GetName();
}
