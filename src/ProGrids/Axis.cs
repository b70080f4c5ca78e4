/*
 * Two enums: grid axes with explicit integer values, and units for snap distances.
 */
namespace ProGrids
{
    public enum Axis
    {
        /// <summary>
        /// None is zero, so it is also the default value of an unset Axis field.
        /// </summary>
        None = 0,
        X = 1,
        Y = 2,
        Z = 4,
        NegX = 8,
        NegY = 22,
        NegZ = 50,
    }

    public enum SnapUnit
    {
        Meter,
        Centimeter,
        Millimeter,
        Inch,
        Foot,
        Yard,
        Parsec
    }
}
