/*
 * Keeps a registry of link views and shows at most one at a time, showing none while a full-screen
 * ad is visible. Each add, delete or ad change reruns the choice and reports visibility through
 * OnExternalLinksVisible.
 */
using System;
using System.Collections.Generic;

namespace OBTAVEL {
	public static class ExternalLinksManager {
		public static Action<bool> OnExternalLinksVisible;

		private static List<IExternalLinkView> links_list = new List<IExternalLinkView>();
		private static bool fullscreen_banner_shown;

		internal static void FullScreenAdVisible(bool visible) {
			fullscreen_banner_shown = visible;
			UpdateLinks();
		}

		/// <summary>
		/// Add the external link as showable
		/// </summary>
		public static void AddLink(this IExternalLinkView externalLink) {
			if (!links_list.Contains(externalLink)) {
				links_list.Add(externalLink);
				UpdateLinks();
			}
		}

		/// <summary>
		/// Removes the link from shows.
		/// </summary>
		public static void DeleteLink(this IExternalLinkView externalLink) {
			if (links_list.Contains(externalLink)) {
				links_list.Remove(externalLink);
				UpdateLinks();
			}
		}

		/// <summary>
		/// Reports true when a link was chosen or the ad is visible; with an empty list it reports
		/// only the ad flag.
		/// </summary>
		private static void UpdateLinks() {
			int show_link = -1;
			if (links_list.Count > 0) {
				if (!fullscreen_banner_shown) show_link = IndexOfActive();
				// A nested choice has already reported the visibility.
				if (!ShowLink(show_link)) return;
			}
			OnExternalLinksVisible?.Invoke(show_link >= 0 || fullscreen_banner_shown);
		}

		/// <summary>
		/// Walks backward so that removing a view whose Show throws leaves lower indexes, including
		/// the chosen one, valid. If the chosen view fails, a new choice is made, and returning
		/// false stops the outer call from reporting twice.
		/// </summary>
		private static bool ShowLink(int link) {
			for (int i = links_list.Count - 1; i >= 0; i--) {
				try {
					links_list[i].Show(link == i);
				}
				catch (Exception e) {
					Utils.LogException(e, nameof(ExternalLinksManager));
					links_list.RemoveAt(i);
					if (link == i) {
						UpdateLinks();
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Prefers the last non-static view, otherwise the last view: [static, non-static, static]
		/// gives 1.
		/// </summary>
		private static int IndexOfActive() {
			for (int i = links_list.Count - 1; i >= 0; i--) {
				if (!links_list[i].IsStatic) return i;
			}
			return links_list.Count - 1;
		}
	}
}
