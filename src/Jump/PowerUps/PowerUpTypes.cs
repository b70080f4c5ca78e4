/*
 * Power-up kinds in the jump game; Star is the default value.
 */
namespace Jump.PowerUps
{
    public enum PowerUpTypes { Star, Mushroom, Kaioken}
}
