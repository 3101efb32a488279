/*
 * Holds a banner size in density-independent units, with preset sizes, value equality on width and
 * height, and conversion to Vector2 or to screen pixels. ConvertToPixels scales by Screen.dpi/160,
 * so 320x50 at 480 dpi becomes 960x150.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
public class AdSize
{
	public readonly int w;
	public readonly int h;

	/// <summary>
	/// Width and height of 1 mark the adaptive banner; because == compares sizes, any AdSize(1, 1)
	/// counts as this one.
	/// </summary>
	public static readonly AdSize Smart_banner = new AdSize(1, 1);
	public static readonly AdSize Standard_banner_320x50 = new AdSize(320, 50);
	public static readonly AdSize Large_banner_320x100 = new AdSize(320, 100);
	public static readonly AdSize IAB_medium_rectangle_300x250 = new AdSize(300, 250);
	public static readonly AdSize IAB_fullsize_banner_468x60 = new AdSize(468, 60);
	public static readonly AdSize IAB_leaderboard_728x90 = new AdSize(728, 90);
	public static readonly AdSize IAB_SkyScraper_160x600 = new AdSize(160, 600);
	public static readonly AdSize Native_banner_minimal_320x80 = new AdSize(320, 80);

	public AdSize (int w, int h)
	{
		this.w = w;
		this.h = h;
	}

	/// <summary>
	/// Two nulls are equal through ReferenceEquals and a single null gives false; otherwise width
	/// and height decide.
	/// </summary>
	public static bool operator == (AdSize s1, AdSize s2)
	{
		if (ReferenceEquals (s1, s2)) { return true; }
		if (((object)s1 == null) || ((object)s2 == null)) { return false; }
		return (s1.w == s2.w && s1.h == s2.h);
	}

	public static bool operator != (AdSize s1, AdSize s2)
	{
		return !(s1 == s2);
	}

	public Vector2 ConvertToPixels ()
	{
		Vector2 tmp = new Vector2 (w, h);
		// When Screen.dpi reports 0, the scale and the result are both zero.
		float scale = Screen.dpi / 160;
		return tmp * scale;
	}

	public static Vector2 ConvertToPixels (AdSize size)
	{
		if (size == null) { return Vector2.zero; }
		return size.ConvertToPixels();
	}

	public Vector2 ToVector2 ()
	{
		return new Vector2 (w, h);
	}

	/// <summary>
	/// A null size throws NullReferenceException here, unlike the static ConvertToPixels, which
	/// returns Vector2.zero.
	/// </summary>
	public static explicit operator Vector2 (AdSize size)
	{
		return new Vector2 (size.w, size.h);
	}

	public override string ToString ()
	{
		return "(" + w + " : " + h + ")";
	}

	public override bool Equals (object obj)
	{
		if (!(obj is AdSize)) { return false; }
		AdSize tmp = (AdSize) obj;
		return (w == tmp.w && h == tmp.h);
	}

	public override int GetHashCode ()
	{
		var hashCode = -1930607363;
		hashCode = hashCode * -1521134295 + w.GetHashCode ();
		hashCode = hashCode * -1521134295 + h.GetHashCode ();
		return hashCode;
	}
}
}
