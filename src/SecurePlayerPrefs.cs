using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// This class is an encrypt variant of Unity PlayerPrefs class. It uses DES to encrypt data. You can set your own password to encrypt.
/// </summary>

public static class SecurePlayerPrefs
{
	private static Dictionary<string, float> floats = new Dictionary<string, float>();
	private static Dictionary<string, int> ints = new Dictionary<string, int>();
	private static Dictionary<string, string> strings = new Dictionary<string, string>();
	private static bool isSaved = true;

	/// <summary>
	/// Removes all keys and values from the preferences. Use this with caution.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		floats.Clear();
		ints.Clear();
		strings.Clear();

		isSaved = false;
	}
		
	// Float type
	/// <summary>
	/// Sets the value of the preference identified by key. If key already exists in the preferences it will be overwritten.
	/// </summary>
	/// <param name="key">Preference key.</param>
	/// <param name="value">Value to be stored.</param>
	/// <param name="password">Password used to encrypt.</param>
	public static void SetFloat(string key, float value, string password)
	{
		DESEncryption desEncryption = new DESEncryption();
		string saveKey = GenerateMD5(key);
		string securedInformation = desEncryption.Encrypt(value.ToString(), password);
		PlayerPrefs.SetString(saveKey, securedInformation);

		if (!floats.ContainsKey(key))
		{
			floats.Add(key, value);
			isSaved = false;
		}
		else
		{
			if (floats[key] != value)
			{
				floats[key] = value;
				isSaved = false;
			}
		}
	}

	/// <summary>
	/// Returns the value corresponding to key in the preference file if it exists.
	/// </summary>
	/// <returns>The float.</returns>
	/// <param name="key">Key.</param>
	/// <param name="password">Password.</param>
	public static float GetFloat(string key, string password)
	{
		string saveKey = GenerateMD5(key);
		if (PlayerPrefs.HasKey(saveKey))
		{
			DESEncryption desEncryption = new DESEncryption();
			string encryptedString = PlayerPrefs.GetString(saveKey);
			string decryptedString;
			desEncryption.TryDecrypt(encryptedString, password, out decryptedString);
			return float.Parse(decryptedString);
		}
		else
		{
			Debug.LogError(string.Format("key: {0} not available!", key));
			return -1;
		}
	}

	/// <summary>
	/// Returns the value corresponding to the key in the preference file if it exists,
	/// else return the defaultValue
	/// </summary>
	/// <returns>The float.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	/// <param name="password">Password.</param>
	public static float GetFloat(string key, float defaultValue, string password)
	{
		if (HasKey(key))
		{
			return GetFloat(key, password);
		}
		else
		{
			return defaultValue;
		}
	}
		
	// Int type
	/// <summary>
	/// Sets the value of the preference identified by key. If key already exists in the preferences it will be overwritten.
	/// </summary>
	/// <param name="key">Preference key.</param>
	/// <param name="value">Value to be stored.</param>
	/// <param name="password">Password used to encrypt.</param>
	public static void SetInt(string key, int value, string password)
	{
		DESEncryption desEncryption = new DESEncryption();
		string saveKey = GenerateMD5(key);
		string securedInformation = desEncryption.Encrypt(value.ToString(), password);
		PlayerPrefs.SetString(saveKey, securedInformation);

		if (!ints.ContainsKey(key))
		{
			ints.Add(key, value);
			isSaved = false;
		}
		else
		{
			if (ints[key] != value)
			{
				ints[key] = value;
				isSaved = false;
			}
		}
	}

	/// <summary>
	/// Returns the value corresponding to key in the preference file if it exists.
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="key">Key.</param>
	/// <param name="password">Password.</param>
	public static int GetInt(string key, string password)
	{
		string saveKey = GenerateMD5(key);
		if (PlayerPrefs.HasKey(saveKey))
		{
			DESEncryption desEncryption = new DESEncryption();
			string encryptedString = PlayerPrefs.GetString(saveKey);
			string decryptedString;
			desEncryption.TryDecrypt(encryptedString, password, out decryptedString);
			return int.Parse(decryptedString);
		}
		else
		{
			Debug.LogError(string.Format("key: {0} not available!", key));
			return -1;
		}
	}

	/// <summary>
	/// Returns the value corresponding to the key in the preference file if it exists,
	/// else return the defaultValue
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	/// <param name="password">Password.</param>
	public static int GetInt(string key, int defaultValue, string password)
	{
		if (HasKey(key))
		{
			return GetInt(key, password);
		}
		else
		{
			return defaultValue;
		}
	}
		
	// Bool type
	/// <summary>
	/// Sets the value of the preference identified by key. If key already exists in the preferences it will be overwritten.
	/// </summary>
	/// <param name="key">Preference key.</param>
	/// <param name="value">Value to be stored.</param>
	/// <param name="password">Password used to encrypt.</param>
	public static void SetBool(string key, bool value, string password)
	{
		DESEncryption desEncryption = new DESEncryption();
		string saveKey = GenerateMD5(key);
		string securedInformation = desEncryption.Encrypt(value.ToString(), password);
		PlayerPrefs.SetString(saveKey, securedInformation);
		isSaved = false;
	}

	/// <summary>
	/// Returns the value corresponding to key in the preference file if it exists.
	/// </summary>
	/// <returns>The bool.</returns>
	/// <param name="key">Key.</param>
	/// <param name="password">Password.</param>
	public static bool GetBool(string key, string password)
	{
		string saveKey = GenerateMD5(key);
		if (PlayerPrefs.HasKey(saveKey))
		{
			DESEncryption desEncryption = new DESEncryption();
			string encryptedString = PlayerPrefs.GetString(saveKey);
			string decryptedString;
			desEncryption.TryDecrypt(encryptedString, password, out decryptedString);
			return bool.Parse(decryptedString);
		}
		else
		{
			Debug.LogWarning("WARNING! No key in SecurePlayerPrefs!");
			return false;
		}
	}

	/// <summary>
	/// Returns the value corresponding to the key in the preference file if it exists,
	/// else return the defaultValue
	/// </summary>
	/// <returns>The bool.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	/// <param name="password">Password.</param>
	public static bool GetBool(string key, bool defaultValue, string password)
	{
		if (HasKey(key))
		{
			return GetBool(key, password);
		}
		else
		{
			return defaultValue;
		}
	}

	// String type
	/// <summary>
	/// Sets the value of the preference identified by key. If key already exists in the preferences it will be overwritten.
	/// </summary>
	/// <param name="key">Preference key.</param>
	/// <param name="value">Value to be stored.</param>
	/// <param name="password">Password used to encrypt.</param>
	public static void SetString(string key, string value, string password)
	{
		DESEncryption desEncryption = new DESEncryption();
		string saveKey = GenerateMD5(key);
		string securedInformation = desEncryption.Encrypt(value, password);
		PlayerPrefs.SetString(saveKey, securedInformation);
		
		if (!strings.ContainsKey(key))
		{
			strings.Add(key, value);
			isSaved = false;
		}
		else
		{
			if (!string.Equals(strings[key], value))
			{
				strings[key] = value;
				isSaved = false;
			}
		}
	}

	/// <summary>
	/// Returns the value corresponding to key in the preference file if it exists.
	/// </summary>
	/// <returns>The String.</returns>
	/// <param name="key">Key.</param>
	/// <param name="password">Password.</param>
	public static string GetString(string key, string password)
	{
		string saveKey = GenerateMD5(key);
		if (PlayerPrefs.HasKey(saveKey))
		{
			DESEncryption desEncryption = new DESEncryption();
			string encryptedString = PlayerPrefs.GetString(saveKey);
			string decryptedString;
			desEncryption.TryDecrypt(encryptedString, password, out decryptedString);
			return decryptedString;
		}
		else
		{
			Debug.LogError(string.Format("key: {0} not available!", key));
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the value corresponding to the key in the preference file if it exists,
	/// else return the defaultValue
	/// </summary>
	/// <returns>The String.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	/// <param name="password">Password.</param>
	public static string GetString(string key, string defaultValue, string password)
	{
		if (HasKey(key))
		{
			return GetString(key, password);
		}
		else
		{
			return defaultValue;
		}
	}

	// Save
	/// <summary>
	/// Writes all modified preferences to disk. This is useful in case your application crashes
	/// and you want to ensure that your data is up to date.
	/// </summary>
	public static void Save()
	{
		if (!isSaved)
		{
			PlayerPrefs.Save();
			isSaved = true;
		}
	}

	/// <summary>
	/// Returns true if key exists in the preferences.
	/// </summary>
	/// <returns><c>true</c> if has key specified; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	public static bool HasKey(string key)
	{
		string saveKey = GenerateMD5(key);
		return PlayerPrefs.HasKey(saveKey);
	}

	private static string GenerateMD5(string text)
	{
		MD5 md5 = MD5.Create();
		byte[] data = Encoding.UTF8.GetBytes(text);
		byte[] hash = md5.ComputeHash(data);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
}
