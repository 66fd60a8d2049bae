/*
 * Holds a single static Color that any code can read or set.
 */
using UnityEngine;

public class PlayMenuSettings {
	public static Color currentColor;
}
