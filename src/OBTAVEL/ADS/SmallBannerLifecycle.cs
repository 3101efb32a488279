/*
 * Adapts the small banner per scene. It hides the banner on the menu, map, shop and offer scenes
 * listed in the constructor and places it at BelowAdsSpace on the four Level_1 scenes. Every other
 * scene defers to the base class. StaticAwake marks the type done with AwakeStatic and registers a
 * new instance with ServiceFade.
 */
using System;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.ADS.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL.ADS
{
    public class SmallBannerLifecycle : SmallBannerAdLifecycle
    {
        /// <summary>
        /// This is checked before the base, so a listed scene hides the banner whatever the base
        /// would decide.
        /// </summary>
        private readonly HashSet<string> not_allowed_scenes;

        private readonly Dictionary<string, AdPosition> position_override_scenes;

        public SmallBannerLifecycle() : base()
        {
            var scenes = new HashSet<string>();
            scenes.Add(Scenes.MainMenu);
            scenes.Add(Scenes.PurchaseMeNew);
            scenes.Add(Scenes.RateMeScene);
            scenes.Add(Scenes.Map);
            scenes.Add(Scenes.ShopTrains);
            scenes.Add(Scenes.MapInfinity);
            not_allowed_scenes = scenes;
            
            var positioning = new Dictionary<string, AdPosition>();
            // Keys are scene names as strings, matched exactly against the name passed to
            // GetPositionOnScene.
            positioning.Add(Scenes.Level_1_Easy.ToString(), AdPosition.BelowAdsSpace);
            positioning.Add(Scenes.Level_1_Enf.ToString(), AdPosition.BelowAdsSpace);
            positioning.Add(Scenes.Level_1_Hard.ToString(), AdPosition.BelowAdsSpace);
            positioning.Add(Scenes.Level_1_Medium.ToString(), AdPosition.BelowAdsSpace);
            position_override_scenes = positioning;
        }

        [AwakeStatic(false)]
        public static void StaticAwake()
        {
            AwakeStatic.Done(typeof(SmallBannerLifecycle));
            // The constructor has already filled both tables, so the instance is complete when
            // ServiceFade receives it.
            ServiceFade.AddReceiver(new SmallBannerLifecycle());
        }

        protected override bool IsVisibleOnScene(string scene_name)
        {
            if (not_allowed_scenes.Contains(scene_name)) return false;
            return base.IsVisibleOnScene(scene_name);
        }

        protected override AdPosition GetPositionOnScene(string scene_name)
        {
            if (position_override_scenes.ContainsKey(scene_name))
            {
                return position_override_scenes[scene_name];
            }
            return base.GetPositionOnScene(scene_name);
        }
    }
}
