/*
 * Gives SleeplessSceneBaseOffer an empty scene set, the same instance on every call.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.ADS;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class SleeplessSceneOffer: SleeplessSceneBaseOffer
    {
        private readonly HashSet<string> sleepless_scenes = new HashSet<string>();

        public override HashSet<string> ScenesList()
        {
            return sleepless_scenes;
        }
    }
}
