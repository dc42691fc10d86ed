// Stand-in for Unity's display-only components, audio, camera, colliders, textures and screen
// capture. Not Unity: nothing is drawn or heard; audio prints what plays, the camera maps points,
// and a screenshot is a blank PNG of the screen's size.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : EditorPart
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : EditorPart
	{
		public float startDelay, startSize, startLifetime;
		public Color startColor = new Color(1, 1, 1, 1);
		public int maxParticles;
	}

	public class RectTransform : EditorPart
	{
		public Vector2 sizeDelta = new Vector2(400, 400);
	}

	public class Collider2D : EditorPart { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : EditorPart
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>
		/// Stays true until Stop, whereas Unity clears it when a non-looping clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			Engine.Print($"[sound] {clip?.name} {volumeScale:0.##}");
		}

		public void Play()
		{
			isPlaying = true;
			Engine.Print($"[music] {clip?.name} volume {volume:0.##}" + (loop ? " looped" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			Engine.Print($"[music] {clip?.name} stopped");
		}
	}

	public class Camera : EditorPart
	{
		public static Camera main {
			get {
				var go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
				// Camera is an EditorPart, so this adds a Camera to a tagged object that has none,
				// where Unity would pass that object over.
				return go?.GetComponent<Camera>();
			}
		}

		// Orthographic: world (0,0) at the screen centre, 10 world units from there to the top edge.
		static float PixelsPerUnit { get { return Screen.height / 20f; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, p.z);
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the size from the PNG header (IHDR width and height, big-endian).</summary>
		public bool LoadImage(byte[] data)
		{
			// Returns true for any data, whereas Unity returns false for data it cannot decode;
			// data shorter than 24 bytes throws here.
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// Pivot and pixelsPerUnit are ignored, unlike Unity, which keeps them on the sprite.
			return new Sprite { texture = texture, rect = rect, name = texture?.name };
		}
	}

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen's size: to the data folder on phones, else here.</summary>
		public static void CaptureScreenshot(string fileName)
		{
			bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
			string path = phone ? Path.Combine(Application.persistentDataPath, fileName) : fileName;
			int w = Screen.width, h = Screen.height;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true)) {
				var row = new byte[1 + w * 3];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(w));
			header.Write(BigEndian(h));
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			File.WriteAllBytes(path, png.ToArray());
			Engine.Print("[screenshot] " + path);
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			s.Write(BigEndian(data.Length));
			byte[] body = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian((int)~crc));
		}
	}
}
