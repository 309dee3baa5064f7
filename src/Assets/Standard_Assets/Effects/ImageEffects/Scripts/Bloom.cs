/*
 * Declares enums for the bloom effect's HDR mode choice and its screen blend mode.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off
    }

    public enum BloomScreenBlendMode
    {
        Screen,
        Add
    }
}
