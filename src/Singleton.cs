/*
 * Instance finds a T in the scene on first use and caches it in a static field per T; if there is
 * none, it logs an error and returns null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	public static T Instance {
		get {
			if (instance == null) {
				instance = GameObject.FindObjectOfType<T>();
				if (instance == null) {
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			return instance;
		}
	}

	protected static T instance;

}
