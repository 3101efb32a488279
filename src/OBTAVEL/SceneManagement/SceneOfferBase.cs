using System.Collections.Generic;

namespace OBTAVEL.SceneManagement {
	/// <summary>
	/// Base of the scene offers: by default, leaving a listed scene shows OfferScene() first.
	/// </summary>
	public abstract class SceneOfferBase : ISceneOffer {
		public abstract HashSet<string> ScenesList();

		public virtual string OfferScene() {
			return null;
		}

		public virtual int priority { get { return 50; } }

		public virtual bool IsEmpty() {
			return ScenesList().Count == 0;
		}

		public virtual bool IsValid() {
			return true;
		}

		public virtual OfferReply TryShow(string current_scene, string target_scene) {
			if (ScenesList().Contains(current_scene) && !string.IsNullOrEmpty(OfferScene())) return OfferReply.ShownNoAds;
			return OfferReply.Skipped;
		}

		ICollection<string> ISceneOffer.ScenesList() {
			return ScenesList();
		}
	}
}
