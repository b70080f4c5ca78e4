/*
 * Two selectable player characters; Leo, the zero value, is the default.
 */
namespace Jump.Player
{
    public enum PlayerType {Leo, Leonor}
}
