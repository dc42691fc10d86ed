// Plain stand-in for the ad SDK (banners, interstitials, reward videos). Nothing is shown: each
// call prints what the SDK would do, and the callbacks arrive as the SDK sends them. Banners live
// outside the scenes, as the SDK's native views do, and so does a showing interstitial.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { NONE }
}

public class AdfurikunUtility : MonoBehaviour
{
	public enum AdSize { W320_H50 }

	static readonly List<string> banners = new List<string>();
	static bool intersShowing;
	static int intersShown;
	static GameObject intersReceiver;
	static int intersSlot;

	public void addCustomSizeAd(string appID, int left, int top, AdSize size, AdfurikunBannerAd.AndroidTransition transition, bool autoShow)
	{
		banners.Add(appID);
		int w = (int)(320 * Android.density + 0.5f), h = (int)(50 * Android.density + 0.5f);
		Engine.Print($"[banner {banners.Count - 1}] {w}x{h} at left {left}, top {top}");
	}

	public void showCustomSizeAd(int index) { Engine.Print($"[banner {index}] shown"); }
	public void hideCustomSizeAd(int index) { Engine.Print($"[banner {index}] hidden"); }

	/// <summary>The interstitial closes a second later, or on cancelIntersAd.</summary>
	public void showIntersAd(GameObject receiver, int slot)
	{
		Engine.Print($"[interstitial {slot}] shown");
		intersShowing = true;
		intersReceiver = receiver;
		intersSlot = slot;
		int shown = ++intersShown;
		Engine.Schedule(1.0f, null, () => { if (shown == intersShown) cancelIntersAd(); });
	}

	public void cancelIntersAd()
	{
		if (!intersShowing) return;
		intersShowing = false;
		Engine.Print($"[interstitial {intersSlot}] closed");
		if (intersReceiver != null) Engine.SendMessage(intersReceiver, "AdfurikunIntersAdClose", intersSlot);
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	/// <summary>Host setting: whether a reward video is ready.</summary>
	public static bool videoReady = true;
	GameObject receiver;

	public void setMovieRewardSrcObject(GameObject receiver) { this.receiver = receiver; }
	public bool isPreparedMovieReward() { return videoReady; }

	public void playMovieReward()
	{
		Engine.Print("[reward video] playing");
		Send(ADF_MovieStatus.StartPlaying);
		Invoke("FinishMovie", 3.0f);
	}

	void FinishMovie()
	{
		Engine.Print("[reward video] finished");
		Send(ADF_MovieStatus.FinishedPlaying);
	}

	void Send(ADF_MovieStatus status)
	{
		if (receiver != null) Engine.SendMessage(receiver, "MovieRewardCallback", new ArrayList { (int)status, "stand-in app", "stand-in network" });
	}
}
