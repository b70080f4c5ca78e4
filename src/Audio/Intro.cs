namespace Audio
{
    /// <summary>
    /// Each member pairs with the AudioPool clip field of the same name, in field order.
    /// </summary>
    public enum Intro
    {
        MonsterArrival,
        UnknownTongue
    }
}
