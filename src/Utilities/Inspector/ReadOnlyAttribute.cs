using UnityEngine;

namespace Utilities.Inspector
{
    /// <summary>
    /// Marks a serialized field as shown but not editable in the inspector; the drawer that greys
    /// it out is editor-only.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
