// Plain stand-ins for the share plug-in (SocialConnector), the analytics plug-in (Analytics.gua)
// and the gesture recogniser (MultiStrokeBehaviour). Each prints what it is given; the host
// reports a recognised shape through MultiStrokeBehaviour.Recognise.
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string imagePath)
		{
			Engine.Print($"[share] {text} | {url} | {imagePath}");
		}
	}
}

public class GoogleUniversalAnalytics
{
	public void sendAppScreenHit(string screenName) { Engine.Print("[analytics] " + screenName); }
}

public static class Analytics
{
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GestureRecognizer
{
	public class Result
	{
		public string Name;
		public float Score;
	}
}

public class MultiStrokeBehaviour : MonoBehaviour
{
	public delegate void RecognitionHandler(GestureRecognizer.Result result);
	public static event RecognitionHandler OnRecognition;

	public bool isEnabled;

	/// <summary>Host side: the recogniser reports a shape, raised only while it is enabled.</summary>
	public static void Recognise(string shape)
	{
		var recogniser = FindObjectOfType<MultiStrokeBehaviour>();
		if (recogniser != null && recogniser.isEnabled) OnRecognition?.Invoke(new GestureRecognizer.Result { Name = shape, Score = 1 });
	}
}
