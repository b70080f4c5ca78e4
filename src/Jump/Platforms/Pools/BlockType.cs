/*
 * Platform block kinds; Start is the first member, so it is the default value.
 */
namespace Jump.Platforms.Pools
{
    public enum BlockType {Start, Normal, Monsters, Power, Portal, None}
}
