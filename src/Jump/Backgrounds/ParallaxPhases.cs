/*
 * Three parallax phases: a beginning, a repeating middle and an end.
 */
namespace Jump.Backgrounds
{
    public enum ParallaxPhases {Beginning, Repeat, End}
}
