// Working replacement for the asset-store level manager (MadLevelManager): the level list, scene
// loading by level name through the engine, and the level profile kept in PlayerPrefs. The game's
// level list itself is set by the example.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level, Extra }

		public static MadLevelConfiguration activeConfiguration = new MadLevelConfiguration();
		public static string currentLevelName;

		public static string currentGroupName {
			get {
				var level = activeConfiguration.FindLevelByName(currentLevelName);
				return level == null ? null : activeConfiguration.groups.First(g => g.id == level.groupId).name;
			}
		}

		public static void LoadLevelByName(string name)
		{
			currentLevelName = name;
			Engine.LoadScene(name);
		}

		public static void ReloadCurrent() { LoadLevelByName(currentLevelName); }

		static MadLevelConfiguration.Level Next(Type type)
		{
			var levels = activeConfiguration.levels;
			int index = levels.FindIndex(l => l.name == currentLevelName);
			return levels.Skip(index + 1).FirstOrDefault(l => l.type == type);
		}

		public static bool HasNext(Type type) { return Next(type) != null; }
		public static void LoadNext(Type type) { LoadLevelByName(Next(type).name); }
	}

	public class MadLevelConfiguration
	{
		public class Level
		{
			public string name;
			public MadLevel.Type type;
			public int groupId;
			public int order;
		}

		public class Group
		{
			public int id;
			public string name;
		}

		public List<Level> levels = new List<Level>();
		public List<Group> groups = new List<Group>();

		public Level FindLevelByName(string name) { return levels.FirstOrDefault(l => l.name == name); }
		public Group FindGroupByName(string name) { return groups.FirstOrDefault(g => g.name == name); }
	}

	public static class MadLevelProfile
	{
		const string Prefix = "MadLevelProfile/";

		static string Key(string level, string property) { return Prefix + level + "/" + property; }

		public static int GetLevelInteger(string level, string property) { return PlayerPrefs.GetInt(Key(level, property)); }
		public static void SetLevelInteger(string level, string property, int value) { PlayerPrefs.SetInt(Key(level, property), value); }
		public static void SetLevelBoolean(string level, string property, bool value) { SetLevelInteger(level, property, value ? 1 : 0); }
		public static void SetCompleted(string level, bool completed) { SetLevelBoolean(level, "completed", completed); }
		public static void Reset() { PlayerPrefs.DeleteKeysStartingWith(Prefix); }
	}

	public class MadLevelIcon : MonoBehaviour
	{
		public MadLevelConfiguration.Level level;
	}
}
