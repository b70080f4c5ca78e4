namespace Audio
{
    /// <summary>
    /// Each member pairs with the AudioPool clip field of the same name, in field order.
    /// </summary>
    public enum StoryAudio
    {
        Bouncy,
        Solid,

        EnemySqueezed,
        Lose,
        Win,

        BlackHole,

        Mine,

        SphereCrash,
        EatSphere,

        Claw,

        Separator,
        LoseSegment,
        WinSegment,

        Collectible,
        Star1,
        Star2,
        Star3,

        MetalGrab,
        MetalHit,
        FlavorGrab,
        FlavorHit
    }
}
