/*
 * Scene transition kinds, serializable so fields of this type can be saved.
 */
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
	[System.Serializable]
	public enum TransitionMethod : int
	{
		Default = 0,
		Tween = 1,
		None = 2,
		Fade = 3
	}
}
