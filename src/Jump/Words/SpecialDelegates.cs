/// <summary>
/// Delegate shapes that return game types rather than engine ones.
/// </summary>
public class SpecialDelegates
{
    public delegate StoryGame.Management.GameWord VoidDelegate_GameWord();
}
