/*
 * Two serializable containers describe one aim grid: AimData holds Unity vector arrays, while
 * AimDataSerializable keeps each vector component in its own float array or field, next to the
 * same length, add and step integers.
 */
using UnityEngine;

[System.Serializable]
public class AimData
{
	public Vector3[,] aimPoints;
	public Vector2[,] aimAngles;
	public Vector3 correctorRot;
	
	public int horAdd;
	public int verAdd;
	
	public int horLength;
	public int verLength;
	
	public int step;
}

[System.Serializable]
public class AimDataSerializable
{
	public float[,] aimPointsX;
	public float[,] aimPointsY;
	public float[,] aimPointsZ;
	
	public float[,] aimAnglesX;
	public float[,] aimAnglesY;
	
	public float cX;
	public float cY;
	public float cZ;
	
	public int horLength;
	public int verLength;
	
	public int horAdd;
	public int verAdd;
	
	public int step;
}
