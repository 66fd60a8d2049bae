/*
 * Encrypts string and double values with AES under a caller password and keeps them in PlayerPrefs
 * as strings; Get decrypts and converts them back.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class SafePlayerPrefs {

	private const string TAG = "SafePlayerPrefs";

	public static void Set(string key, object value, string password) {
		// A null value removes the key instead of storing anything.
		if(value == null) {
			PlayerPrefs.DeleteKey(key);
			return;
		}

		if(value.GetType() == typeof(string) ||
			value.GetType() == typeof(double)) {
			string ecryptedValue = AES.Encrypt(value.ToString(), password);
			PlayerPrefs.SetString(key, ecryptedValue);
			PlayerPrefs.Save();
		}else {
			throw new System.Exception("Unsupported type " + value.GetType());
		}
	}

	public static T Get<T>(string key, string password) {
		// A missing key yields default(T), which is null for string.
		if(!PlayerPrefs.HasKey(key)) {
			if(typeof(T) == typeof(string)) {
				return (T) Convert.ChangeType(default(string), typeof(T));
			}

			return default(T);
		}

		string ecryptedValue = PlayerPrefs.GetString(key, null);

		try {
			string decryptedValue = AES.Decrypt(ecryptedValue, password);

			// Double quotes are stripped from the decrypted text before conversion.
			decryptedValue = decryptedValue.Replace("\"", string.Empty);
			if(typeof(T) == typeof(string)) {
				return (T) Convert.ChangeType(decryptedValue, typeof(T));
			}

			if(typeof(T) == typeof(double)) {
				return (T) Convert.ChangeType(decryptedValue, typeof(T));
			}

			throw new System.Exception("Unsupported type " + typeof(T));
		} catch(System.Exception exception) {
			// Decryption, conversion and unsupported-type failures are all logged and return
			// default(T).
			Log.Error(TAG, "Can't parse " + key + ",cause " + exception);

			return default(T);
		}
	}
}
