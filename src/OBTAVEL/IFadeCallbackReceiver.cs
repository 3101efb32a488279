using UnityEngine;

namespace OBTAVEL
{
/// <summary>
/// Receives callbacks related to screen's brightness.
/// Any component can become an IFadeCallbackReceiver just by implementing the methods.
/// </summary>
public interface IFadeCallbackReceiver
{
	/// <summary>
	/// Called when the screen starts fading out to dark.
	/// </summary>
	void OnScreenBeganToGetDark ();
	/// <summary>
	/// Called once the fade back in has finished.
	/// </summary>
	void OnScreenBecameFullyVisible ();
}
}
