/*
 * Lets arrays and Vector3 values be saved under one PlayerPrefs key. Each Set method joins the
 * elements into one string, using "|" for bool, int and float and a newline or a given char for
 * strings; each Get method splits it and converts the pieces back. Vector3 goes through the float
 * array pair. Set methods write nothing and return false for an empty array, and they log and
 * return false if PlayerPrefs throws. Get methods return an empty array for a missing key, while
 * the overloads with a default fill defaultSize copies instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

/// <summary>
///  PlayerPrefs扩展类
/// </summary>
public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		return PlayerPrefsX.SetFloatArray(key, new float[]
		{
			vector.x,
			vector.y,
			vector.z
		});
	}

	public static Vector3 GetVector3(string key)
	{
		float[] floatArray = PlayerPrefsX.GetFloatArray(key);
		// A missing key yields an empty array, so an unsaved vector reads back as zero instead of
		// failing on the index.
		if (floatArray.Length < 3)
		{
			return Vector3.zero;
		}
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		// The loop stops one short so the last element goes in without a trailing separator; true,
		// false is stored as "True|False", which Convert.ToBoolean reads back.
		for (int i = 0; i < boolArray.Length - 1; i++)
		{
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			return false;
		}
		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] pieces = PlayerPrefs.GetString(key).Split(new char[]
			{
				"|"[0]
			});
			bool[] boolArray = new bool[pieces.Length];
			for (int i = 0; i < pieces.Length; i++)
			{
				boolArray[i] = Convert.ToBoolean(pieces[i]);
			}
			return boolArray;
		}
		return new bool[0];
	}

	/// <summary>
	/// Defaults apply only when the key is absent; an existing key is returned as saved, so
	/// defaultSize 5 with a stored 2-element array still gives 2 elements.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			bool[] boolArray = new bool[defaultSize];
			for (int i = 0; i < defaultSize; i++)
			{
				boolArray[i] = defaultValue;
			}
			return boolArray;
		}
		return PlayerPrefsX.GetBoolArray(key);
	}

	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++)
		{
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[intArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			return false;
		}
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] pieces = PlayerPrefs.GetString(key).Split(new char[]
			{
				"|"[0]
			});
			int[] intArray = new int[pieces.Length];
			for (int i = 0; i < pieces.Length; i++)
			{
				// Example: SetIntArray(k, 3, 7) stored "3|7", which splits into "3" and "7" and
				// reads back as [3, 7].
				intArray[i] = Convert.ToInt32(pieces[i]);
			}
			return intArray;
		}
		return new int[0];
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			int[] intArray = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++)
			{
				intArray[i] = defaultValue;
			}
			return intArray;
		}
		return PlayerPrefsX.GetIntArray(key);
	}

	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++)
		{
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			return false;
		}
		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] pieces = PlayerPrefs.GetString(key).Split(new char[]
			{
				"|"[0]
			});
			float[] floatArray = new float[pieces.Length];
			for (int i = 0; i < pieces.Length; i++)
			{
				floatArray[i] = Convert.ToSingle(pieces[i]);
			}
			return floatArray;
		}
		return new float[0];
	}

	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			float[] floatArray = new float[defaultSize];
			for (int i = 0; i < defaultSize; i++)
			{
				floatArray[i] = defaultValue;
			}
			return floatArray;
		}
		return PlayerPrefsX.GetFloatArray(key);
	}

	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
		{
			return false;
		}
		try
		{
			// string.Join needs no trailing-separator loop; with separator ',' the elements "a"
			// and "b" are stored as "a,b".
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (Exception exception)
		{
			Debug.Log(exception);
			return false;
		}
		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray)
	{
		// The overloads without a separator all use the newline char, so they read back what each
		// other wrote.
		return PlayerPrefsX.SetStringArray(key, "\n"[0], stringArray);
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(new char[]
			{
				separator
			});
		}
		return new string[0];
	}

	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(new char[]
			{
				"\n"[0]
			});
		}
		return new string[0];
	}

	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			string[] stringArray = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++)
			{
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
		// This splits directly rather than calling the plain Get, with the same result for a
		// present key.
		return PlayerPrefs.GetString(key).Split(new char[]
		{
			separator
		});
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return PlayerPrefsX.GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
