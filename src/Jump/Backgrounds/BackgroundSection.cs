namespace Jump.Backgrounds
{
    /// <summary>
    /// Where a platform block sits in the run; each member picks one sprite array of Backgrounds.
    /// </summary>
    public enum BackgroundSection {Start, Middle, Pre_End, End}
}
