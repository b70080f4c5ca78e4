namespace Jump.Backgrounds
{
    /// <summary>
    /// Theme of a run's backgrounds; BackgroundsPool serves the Backgrounds entry of this type.
    /// </summary>
    public enum BackgroundType {Jungle}
}
