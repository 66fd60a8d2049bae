using UnityEngine;


// Similar to a tag which we can use to check if we're ignoring this layer.
public class BloodLayer : MonoBehaviour
{
	/// <summary>
	/// Set per object in the Inspector; defaults to false.
	/// </summary>
	public bool isIngored;
}
