/*
 * Turns a stored coefficient into a sensitivity value and saves the coefficient to PlayerPrefs.
 */
using UnityEngine;

public class GameOptions
{
	private const float sensivityMin = 0.33f;
	private const float sensivityMax = 3f;

	public static float sensivity = 1f;
	public static float sensivityCoeff = 1f;


  
	public static void SetSensivity(float coeff)
	{
		sensivityCoeff = coeff;

		// The mapping is piecewise: 0.5 gives 1, 0.75 gives Lerp(1, 3, 0.5) = 2, and 0.25 gives
		// Lerp(0.33, 1, 0.5) = 0.665. Lerp clamps, so results stay between 0.33 and 3.
		sensivity = coeff > 0.5f ? Mathf.Lerp(1f, sensivityMax, (coeff - 0.5f) / 0.5f) : Mathf.Lerp(sensivityMin, 1f, coeff / 0.5f);

		PlayerPrefs.SetFloat("options_sensivity_coeff", sensivityCoeff);
		PlayerPrefs.Save();

		AppLogger.print("sensivity   : " + sensivity);
	}

	public static void Initialize()
	{
		sensivityCoeff = PlayerPrefs.GetFloat("options_sensivity_coeff");
		
		// A stored zero, which is also what an unset key returns, falls back to the midpoint 0.5.
		if(Mathf.Abs(sensivityCoeff) < 0.001f)
		{
			sensivityCoeff = 0.5f;
		}

		SetSensivity(sensivityCoeff);
	}
}
