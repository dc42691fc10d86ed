// Plain stand-ins for the asset-store effects (Liquidum drops and RainEffect, the Bloom image
// effect) and the movie player plug-in (MediaPlayerCtrl). Nothing is drawn or played; the movie
// player prints its calls, and the drops print when their emission is switched.
using UnityEngine;

public class Liquidum : MonoBehaviour
{
	bool emit = true, trailEmit = true;

	public bool Emit {
		get { return emit; }
		set { emit = value; Engine.Print("[drops] emission " + (value ? "on" : "off")); }
	}

	public bool TrailEmit {
		get { return trailEmit; }
		set { trailEmit = value; Engine.Print("[drops] trail emission " + (value ? "on" : "off")); }
	}
}

public class RainEffect : MonoBehaviour { }

public class MediaPlayerCtrl : MonoBehaviour
{
	public void Play() { Engine.Print("[movie] play"); }
	public void Pause() { Engine.Print("[movie] pause"); }
}

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : Behaviour { }
}
