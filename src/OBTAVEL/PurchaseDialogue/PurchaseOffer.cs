/*
 * Names PurchaseMeNew as the offer scene and gives the base an empty scene list.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.PurchaseDialogue;
using OBTAVEL.SceneManagement;

namespace OBTAVEL.PurchaseDialogue
{
    [InitializeSceneOffer]
    public class PurchaseOffer : PurchaseBaseOffer
    {
        private readonly HashSet<string> purchase_dialogue_after = new HashSet<string>();

        public override HashSet<string> ScenesList()
        {
            // The same set is returned on every call, so anything a caller adds to it stays.
            return purchase_dialogue_after;
        }

        public override string OfferScene()
        {
            return Scenes.PurchaseMeNew.ToString();
        }
    }
}
