/*
 * Serializable pool of platform blocks, holding one array for each block category.
 */
namespace Jump.Platforms.Pools
{
    [System.Serializable]
    public struct BlocksPool
    {
        public PlatformBlock[] start, normal, monsters, power, portal;
    }
}
