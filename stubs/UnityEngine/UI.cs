// Stand-in for Unity's UI components (UnityEngine.UI) and the Game Center namespace: plain data
// that the game's scripts set and the example's `show` command prints.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleCenter }
}

namespace UnityEngine.UI
{
	public class Text : EditorPart
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public TextAnchor alignment;
		public int fontSize = 40;
	}

	public class Image : EditorPart
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : EditorPart
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}
