/*
 * Names the levels after which a rating prompt is offered, and the scene that shows that prompt,
 * by overriding ScenesList and OfferScene.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.SceneManagement;

namespace RateMePlugin
{
    [InitializeSceneOffer]
    public class RateMeOffer : RateMeBaseOffer
    {
        private readonly HashSet<string> rate_me_after_end;

        /// <summary>
        /// The rating prompt is offered after these three levels end.
        /// </summary>
        public RateMeOffer()
        {
            var rate_me = new HashSet<string>();
            rate_me.Add(Scenes.Level_2_Easy);
            rate_me.Add(Scenes.Level_7_Easy);
            rate_me.Add(Scenes.Level_9_Easy);
            rate_me_after_end = rate_me;
        }

        public override HashSet<string> ScenesList()
        {
            // The same set object is returned on every call, so a caller that edits it changes
            // what later calls see.
            return rate_me_after_end;
        }

        public override string OfferScene()
        {
            return Scenes.RateMeScene.ToString();
        }
    }
}
