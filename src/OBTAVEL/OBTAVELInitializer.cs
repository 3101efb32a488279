using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using OBTAVEL.ADS;
using OBTAVEL.Audio;
using OBTAVEL.Localization;
using OBTAVEL.SceneManagement;

namespace OBTAVEL {
	public static class OBTAVELInitializer {
		/// <summary>
		/// The framework's start, before the first scene loads: ads, localization, scene offers
		/// and every [AwakeStatic] method. Each launch starts from a clean framework state.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		public static void Initialize() {
			AwakeStatic.done.Clear();
			ServiceFade.receivers.Clear();
			SceneLoaderBase.Reset();
			PauseManager.Reset();
			AudioControllerBase.Reset();

			AdsInterop.manager = new ManagerGoogle();
			AdsInterop.InitialiseAds(true, false, false, false);
			LocalizationManager.Initialize(new LocalizationStorage());

			Type[] types = typeof(OBTAVELInitializer).Assembly.GetTypes();
			foreach (Type type in types) {
				if (type.IsDefined(typeof(InitializeSceneOfferAttribute), false))
					SceneLoaderBase.AddOffer((ISceneOffer)Activator.CreateInstance(type));
			}
			var methods = types.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Select(m => new { method = m, mark = m.GetCustomAttribute<AwakeStatic>() })
				.Where(m => m.mark != null).OrderBy(m => m.mark.early ? 0 : 1);
			foreach (var m in methods) {
				if (AwakeStatic.done.Contains(m.method.DeclaringType)) continue;
				try {
					m.method.Invoke(null, null);
				} catch (TargetInvocationException e) {
					Utils.LogException(e.InnerException, nameof(AwakeStatic));
				}
			}
			// The first scene comes up without a fade, so the receivers hear it on the first frame.
			NextFrameCall.Add(() => CoroutineHandler.Start(ServiceFade.Fade(false, 0f), false));
		}
	}
}
