using UnityEngine;

/// <summary>
/// A point of the map where the generator may place what it creates.
/// </summary>
public class InsPointController : MonoBehaviour
{
}
