// Plain stand-ins for the asset-store effects (Liquidum drops and RainEffect, the Bloom image
// effect) and the movie player plug-in (MediaPlayerCtrl). Nothing is drawn or played; the movie
// player prints its calls.
using UnityEngine;

public class Liquidum : MonoBehaviour
{
	public bool Emit = true;
	public bool TrailEmit = true;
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
