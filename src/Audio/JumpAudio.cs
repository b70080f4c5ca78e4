namespace Audio
{
    /// <summary>
    /// Each member pairs with the AudioPool clip field of the same name, in field order.
    /// </summary>
    public enum JumpAudio
    {
        Falling,
        Jump,
        GrabBook,
        WordPickUp,

        Burn,
        Chew,
        Freeze,
        FreezeExplosion,
        KO,
        Landing,
        Mushroom,
        MushroomJump,
        Kaioken,
        Star,
        Stomp,
        MonsterKO,

        PlatformChange,

        Explosion,
        Fake,
        Fire,
        Cloud,

        Reset
    }
}
