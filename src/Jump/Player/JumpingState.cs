/*
 * Two vertical states of the player; Falling is the default value.
 */
namespace Jump.Player
{
    public enum JumpingState {Falling, Jumping}
}
