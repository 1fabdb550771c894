/*
 * Option enums for bloom settings: lens flare style, tweak detail level, HDR use, and how bloom
 * blends onto the screen.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined,
    }

    public enum TweakMode34
    {
        Basic,
        Complex,
    }

    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }
    public enum BloomScreenBlendMode
    {
        Screen,
        Add,
    }
}
