// Stand-in for Unity's PlayerPrefs: a key=value store written through to prefs.txt in the data
// folder and read from it at first use, so saves outlive a run.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return values;
			}
		}

		/// <summary>Forgets what was read, so the next use reads the data folder again.</summary>
		internal static void Reload() { values = null; }

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		internal static void DeleteKeysStartingWith(string prefix)
		{
			foreach (string key in Values.Keys.Where(k => k.StartsWith(prefix)).ToList()) Values.Remove(key);
			Save();
		}
	}
}
