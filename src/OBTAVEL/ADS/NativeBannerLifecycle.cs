/*
 * Declares a NativeBannerAdLifecycle subclass with no members, so all behaviour comes from the
 * base.
 */
using OBTAVEL.ADS.Core;
using UnityEngine;

namespace OBTAVEL.ADS
{
    public class NativeBannerLifecycle : NativeBannerAdLifecycle
    {
    }
}
