using UnityEngine;

/// <summary>
/// Shared delegate shapes for the static hooks of the jump game. "VoidDelegate_X" takes nothing
/// and returns X.
/// </summary>
public class BasicDelegates
{
    public delegate void VoidDelegate();
    public delegate void FloatDelegate(float value);
    public delegate void StringDelegate(string value);
    public delegate void IntDelegate(int value);

    public delegate Sprite VoidDelegate_Sprite();
    public delegate Transform VoidDelegate_Transform();
}
