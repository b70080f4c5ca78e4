/*
 * A Monster with no movement or behaviour beyond the base class.
 */
namespace Jump.Monsters
{
    public class Static : Monster
    {
    }
}
