using UnityEngine;

/// <summary>
/// A trigger volume on a character's bones, kept by its BipPlaceHolder.
/// </summary>
public class TriggerController : MonoBehaviour
{
}
