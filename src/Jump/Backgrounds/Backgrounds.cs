/*
 * Serializable set of background sprites for each stage, tagged with a background type.
 */
namespace Jump.Backgrounds
{
    [System.Serializable]
    public struct Backgrounds
    {
        public BackgroundType type;
        public UnityEngine.Sprite[] startBackgrounds, middleBackgrounds, pre_EndBackgrounds, endBackgrounds;
    }
}
