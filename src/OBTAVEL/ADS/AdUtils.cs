/*
 * Sizes and places ad banners on screen, mainly to draw preview rectangles in immediate-mode GUI.
 * The static constructor builds a table of reference screens, each with an aspect ratio and a
 * banner scale. GetBannerProp picks the entry whose aspect is closest to the screen's, and
 * BannerProp turns an AdSize into pixels scaled to that screen. GetBannerTopLeftCorner then
 * positions the result with y growing downward from the top edge, and GetBannerRect combines both
 * steps.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OBTAVEL.ADS
{
	/// <summary>
	/// Undefined and BelowAdsSpace have no case in GetBannerTopLeftCorner, so they place the banner
	/// at (0, 0).
	/// </summary>
	public enum AdPosition : int
	{
		Top_Centered = 0,
		Top_Left = 1,
		Top_Right = 2,
		Bottom_Centered = 3,
		Bottom_Left = 4,
		Bottom_Right = 5,
		Middle_Centered = 6,
		Middle_Left = 7,
		Middle_Right = 8,
		Undefined = 9,
		BelowAdsSpace = 10
	}

	public static class AdUtils
	{
		/// <summary>
		/// Filled once by the static constructor in ascending aspect order, which the search in
		/// GetBannerProp relies on.
		/// </summary>
		private static readonly List<BannerProp> banner_aspects;
		/// <summary>
		/// Uses Screen.width and Screen.height and measures y from the top. Example:
		/// Bottom_Centered on 1920x1080 with a 960x150 banner gives x = 960 - 480 = 480 and y =
		/// 1080 - 150 = 930.
		/// </summary>
		public static Vector2 GetBannerTopLeftCorner(this AdPosition ad_position, Vector2 ad_size_px)
		{
			Vector2 banner_xr_top_left_corner = Vector2.zero;
			switch (ad_position)
			{
				case AdPosition.Bottom_Centered:
					banner_xr_top_left_corner.y = Screen.height - ad_size_px.y;
					banner_xr_top_left_corner.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Top_Centered:
					banner_xr_top_left_corner.y = 0;
					banner_xr_top_left_corner.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Bottom_Left:
					banner_xr_top_left_corner.y = Screen.height - ad_size_px.y;
					banner_xr_top_left_corner.x = 0;
					break;
				case AdPosition.Bottom_Right:
					banner_xr_top_left_corner.y = Screen.height - ad_size_px.y;
					banner_xr_top_left_corner.x = Screen.width - ad_size_px.x;
					break;
				case AdPosition.Top_Left:
					banner_xr_top_left_corner.y = 0;
					banner_xr_top_left_corner.x = 0;
					break;
				case AdPosition.Top_Right:
					banner_xr_top_left_corner.y = 0;
					banner_xr_top_left_corner.x = Screen.width - ad_size_px.x;
					break;
				case AdPosition.Middle_Centered:
					banner_xr_top_left_corner.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					banner_xr_top_left_corner.x = Screen.width * 0.5f - ad_size_px.x * 0.5f;
					break;
				case AdPosition.Middle_Left:
					banner_xr_top_left_corner.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					banner_xr_top_left_corner.x = 0;
					break;
				case AdPosition.Middle_Right:
					banner_xr_top_left_corner.y = Screen.height * 0.5f - ad_size_px.y * 0.5f;
					banner_xr_top_left_corner.x = Screen.width - ad_size_px.x;
					break;
			}
			return banner_xr_top_left_corner;
		}

		/// <summary>
		/// Finds the first entry whose aspect is not below the given one, then steps back one entry
		/// when the previous aspect is strictly closer. With aspects 1.333, 1.667, 1.778, 2.0 and
		/// 2.056, an input of 1.7 stops at 1.778, but 0.033 &lt; 0.078, so 1.667 wins. An aspect
		/// above every entry ends on the last one; null comes back only for an empty table.
		/// </summary>
		private static BannerProp GetBannerProp(float aspect)
		{
			int found_index = -1;
			for (int i = 0; i < banner_aspects.Count; i++)
			{
				found_index = i;
				if (aspect <= banner_aspects[found_index].aspect)
				{
					if (found_index > 0)
					{
						if ((aspect - banner_aspects[found_index - 1].aspect) <
							(banner_aspects[found_index].aspect - aspect))
						{
							found_index--;
						}
					}
					break;
				}
			}
			if (found_index < 0) { return null; }
			return banner_aspects[found_index];
		}

		public static Vector2 GetAdSizeForScreen(this AdSize ad_size, float screen_width, float screen_height)
		{
			// Orientation does not matter: 1080x1920 and 1920x1080 both give 1.778.
			float aspect = Mathf.Max(screen_width, screen_height)/Mathf.Min(screen_width, screen_height);
			BannerProp bp = GetBannerProp(aspect);
			if (bp != null) { return bp.GetAdSizeOnScreen(ad_size, screen_width, screen_height); }
			return Vector2.zero;
		}

		public static Vector2 GetAdSizeForCurrentScreen(this AdSize ad_size)
		{
			return GetAdSizeForScreen(ad_size, Screen.width, Screen.height);
		}

		/// <summary>
		/// Calls GUI functions, so it belongs in OnGUI; a null size falls back to the 320x50
		/// banner.
		/// </summary>
		public static void DrawBannerRectGUI(AdSize banner_size, AdPosition banner_pos, float aspect = 0, Color color = new Color(), string label = "")
		{
			if (banner_size == null) { banner_size = AdSize.Standard_banner_320x50; }
			GUI.Button(GetBannerRect(banner_size, banner_pos, aspect, color), label + banner_size.ToString() + "\nDebug content overlap at\n800x480 and 2960x1440 resolutions");
		}

		/// <summary>
		/// The size follows the given width and height, but the position still comes from the real
		/// screen size.
		/// </summary>
		public static Rect GetBannerRect(AdSize banner_size, AdPosition banner_pos, int width, int height)
		{
			Vector2 banner_size_px = GetAdSizeForScreen(banner_size, width, height);
			Vector2 banner_top_left = GetBannerTopLeftCorner(banner_pos, banner_size_px);
			return new Rect(banner_top_left.x, banner_top_left.y, banner_size_px.x, banner_size_px.y);
		}

		public static Rect GetBannerRect(AdSize banner_size, AdPosition banner_pos, float aspect)
		{
			Vector2 banner_size_px = Vector2.zero;
			// Zero means use the current screen's aspect; any other value picks the table entry
			// for that aspect but still scales to the real screen, and an empty table gives a
			// zero-size rectangle.
			if(aspect == 0) { banner_size_px = GetAdSizeForCurrentScreen(banner_size); }
			else
			{
				BannerProp bp = GetBannerProp(aspect);
				if (bp != null) { banner_size_px = bp.GetAdSizeOnScreen(banner_size, Screen.width, Screen.height); }
			}
			Vector2 banner_top_left = GetBannerTopLeftCorner(banner_pos, banner_size_px);
			return new Rect(banner_top_left.x, banner_top_left.y, banner_size_px.x, banner_size_px.y);
		}

		public static Rect GetBannerRect(AdSize banner_size, AdPosition banner_pos, float aspect, Color color)
		{
			// new Color() and default(Color) are both transparent black, so the default parameter
			// becomes white; GUI.color stays at this half-transparent color after the call.
			if (color == default(Color)) { color = Color.white; }
			color.a = 0.5f;
			GUI.color = color;
			return GetBannerRect(banner_size, banner_pos, aspect);
		}

		static AdUtils ()
		{
			List<BannerProp> aspects = new List<BannerProp>();
			// https://support.google.com/admob/answer/6128877?hl=en
			//iPad	2048 x 1536	Portrait	728 x 90	Landscape	Banner
			//Android phones and tablets (Portrait mode)	320 x 480(Not more than 1380 * 786)	Portrait	320 x 50	Portrait	Banner
			//Android phones and tablets (Landscape mode)	480 × 320(Not less than 1380 * 786)	Landscape	468 x 60	Landscape	Banner
			//Android tablets	1280 x 800	Landscape	728 x 90	Landscape	Banner
			//Android tablets	2048 x 1536	Portrait	728 x 90	Landscape	Banner
			aspects.Add(new BannerProp(new Vector2(640, 100), new Vector2(2048,1536)));
			aspects.Add(new BannerProp(new Vector2(480, 75), new Vector2(800,480)));
			//Phone 1920x1080
			aspects.Add(new BannerProp(new Vector2(960, 150) * 1.1f, new Vector2(1920, 1080)));
			//Phone 1280x640
			aspects.Add(new BannerProp(new Vector2(640, 100), new Vector2(1280, 640)));
			//Phone 1110x540
			aspects.Add(new BannerProp(new Vector2(480, 75) * 1.1f, new Vector2(1110, 540)));
			banner_aspects = aspects;
		}

		private class BannerProp
		{
			public float aspect;
			public float banner_scale;
			public Vector2 resolution;
			public BannerProp(Vector2 banner_size, Vector2 resolution)
			{
				// Landscape ratio of the reference resolution, e.g. 800/480 = 1.667.
				aspect = (resolution.x/resolution.y);
				this.resolution = resolution;
				// Scale relative to a 320-wide banner: the 480x75 entry gives 1.5.
				banner_scale = banner_size.x / 320f;
			}

			public float GetScreenScale(float width, float height)
			{
				// Compares the longer sides, e.g. a 1600x960 screen against 800x480 gives 2.
				return Mathf.Max(width, height)/Mathf.Max(resolution.x, resolution.y);
			}

			public Vector2 GetAdSizeOnScreen(AdSize ad_size, float screen_width, float screen_height)
			{
				// if screen is smaller than resolution than scale must be decreased
				float sc = GetScreenScale(screen_width, screen_height);
				float h_scale = banner_scale * sc;
				// AdSize(1, 1) or null returns the full Screen.width, not screen_width, with a
				// height of 40 times the scale; other sizes scale both sides, e.g. 320x50 on
				// 1600x960 with the 800x480 entry: 1.5 * 2 = 3, giving 960x150.
				if (ad_size == AdSize.Smart_banner || ad_size == null) { return new Vector2(Screen.width, 40*h_scale); }	// Cause width is important, this is enough
				else { return ad_size.ToVector2() * h_scale; }
			}
		}
	}
}
