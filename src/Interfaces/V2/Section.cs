namespace Interfaces.V2
{
    /// <summary>
    /// Indices into BookManager's sections, in book order. Saved as a number in the
    /// "MaxAllowedSection" pref, so reordering members remaps saved progress.
    /// </summary>
    public enum Section {Comic, Tutorial, Dani, Reglas, Tassie}
}
