using OBTAVEL.SceneManagement;

namespace OBTAVEL.PurchaseDialogue {
	/// <summary>
	/// Shows the purchase scene after the listed scenes.
	/// </summary>
	public abstract class PurchaseBaseOffer : SceneOfferBase {
	}
}
