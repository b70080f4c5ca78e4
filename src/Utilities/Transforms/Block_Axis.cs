/*
 * One of three axes, X, Y or Z, with X as the default.
 */
namespace Utilities.Transforms
{
    public enum Block_Axis {X, Y, Z}
}
