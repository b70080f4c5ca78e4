namespace Audio
{
    /// <summary>
    /// Each member pairs with the AudioPool clip field of the same name, in field order.
    /// </summary>
    public enum Interfaces
    {
        GenericButton,
        Play,
        Close,
        ChooseLeo,
        ChooseLeonor,
        UpdateMusic,
        UpdateFX,
        ChangePage,
        Buy,
        ChooseStory,
        BookTab,
        BookUnlocked
    }
}
