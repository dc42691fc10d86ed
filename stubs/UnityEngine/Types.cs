// Stand-in for Unity's plain value types, attributes and device and platform services
// (Vector2/3, Color, Rect, Random, Debug, Application, Screen, SystemInfo, QualitySettings, the
// Android Java bridge). Not Unity: settings are static fields that the example fills.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return $"({x:0.##}, {y:0.##})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public class ExecuteInEditMode : Attribute { }
	public class SerializeField : Attribute { }

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>Host setting: a seed makes the game's random choices repeatable.</summary>
		public static void Seed(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max, whereas Unity's float Range includes both ends.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = "save";
		public static int targetFrameRate;
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
		public static void Quit() { Engine.Print("[quit]"); Engine.QuitRequested = true; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in Phone";
		public static string operatingSystem { get { return "Android OS API-" + Android.sdkLevel; } }
	}

	internal static class Android
	{
		public static int sdkLevel = 28;
		public static float density = 3.0f;
	}

	/// <summary>Answers exactly the Java calls the game makes: the SDK level and the display density.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		float density;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string method, params object[] args)
		{
			// currentActivity.getWindowManager() and getWindowManager().getDefaultDisplay()
			return (T)(object)new AndroidJavaObject(className + "." + method);
		}

		public void Call(string method, params object[] args)
		{
			// Only getMetrics does anything: it writes the density into the metrics object passed
			// first, and every other void call does nothing.
			if (method == "getMetrics") ((AndroidJavaObject)args[0]).density = Android.density;
		}

		/// <summary>
		/// Any field name gives the density stored by getMetrics, or zero before it; a T other than
		/// float makes the unboxing cast throw.
		/// </summary>
		public T Get<T>(string field) { return (T)(object)density; }

		/// <summary>Releases the Java reference; the stand-in holds none.</summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string field)
		{
			if (field == "SDK_INT") return (T)(object)Android.sdkLevel;
			return (T)(object)new AndroidJavaObject(className + "." + field);
		}
	}
}
