/*
 * Scene offer contract: TryShow gets the current and target scene names and answers with an
 * OfferReply saying whether it was skipped, shown without ads or shown with ads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
public enum OfferReply : byte {Skipped = 0, ShownNoAds = 1, ShowWithAds = 2}

public interface ISceneOffer
{
	bool IsEmpty();
	bool IsValid();
	int priority { get; }
	OfferReply TryShow(string current_scene, string target_scene);
	ICollection<string> ScenesList();
	string OfferScene();
}
}
