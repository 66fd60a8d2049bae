/*
 * Abstract Unity component for ad providers: subclasses implement loading, showing and a loaded
 * check, and get callback fields for load errors and closing.
 */
using System;
using UnityEngine;

public abstract class AdsProvider : MonoBehaviour
{
    public Action loadErrorCallback;
    public Action closedCallback;
    public abstract string GetType();
    public abstract void Show();
    public abstract void Load();
    public abstract bool IsLoaded();
}
