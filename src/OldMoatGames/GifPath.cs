/*
 * Two enums: storage locations a GIF path can point to, and the states a GIF player can be in.
 */
namespace OldMoatGames
{
    public enum GifPath
    {
        StreamingAssetsPath,
        PersistentDataPath,
        TemporaryCachePath
    }

    public enum GifPlayerState
    {
        PreProcessing,
        Loading,
        Stopped,
        Playing,
        Error,
        Disabled
    }
}
