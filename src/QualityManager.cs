/*
 * Reads and sets the engine's quality level by name: the current name comes from
 * QualitySettings.names at the current level, and setting looks the given name's index up in that
 * array.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's quality levels by name.
/// </summary>
public class QualityManager : Singleton<QualityManager>
{
    public string GetCurrentName()
    {
        return QualitySettings.names[QualitySettings.GetQualityLevel()];
    }

    public IEnumerable<string> GetLevelNames()
    {
        return QualitySettings.names;
    }

    public void SetLevel(string levelName)
    {
        QualitySettings.SetQualityLevel(System.Array.IndexOf(QualitySettings.names, levelName), true);
    }
}
