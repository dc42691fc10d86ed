// Working replacement for the PlayerPrefsX helper script: bools and bool arrays kept in
// PlayerPrefs (a bool as 0 or 1, an array as a string of 0s and 1s).
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

	/// <summary>The stored array as it was saved, or size copies of the default when unset.</summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int size)
	{
		string stored = PlayerPrefs.GetString(key, null);
		if (stored == null) return Enumerable.Repeat(defaultValue, size).ToArray();
		return stored.Select(c => c == '1').ToArray();
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		PlayerPrefs.SetString(key, new string(values.Select(v => v ? '1' : '0').ToArray()));
	}
}
