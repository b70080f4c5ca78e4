/*
 * Picks the platform blocks that make up a stretch of level. While the tutorial is playing,
 * CreatePool returns four fixed tutorial blocks. Otherwise it adds an optional Start block and
 * four generated blocks from the pool for the given level. GenerateBlock places monster and
 * power-up blocks and fills the rest with normal blocks. Every pick goes through GetRandomBlock,
 * which takes a random entry from the pool array matching the block type.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;
using Jump.Player;
using Utilities.Inspector;

namespace Jump.Platforms.Pools
{
    public class PlatformBlocksPool : MonoBehaviour
    {
        #region - Variables -
        [Header("POOLS")]
        [SerializeField] private BlocksPool level1;
        [SerializeField] private BlocksPool level2;
        [SerializeField] private BlocksPool level3;
        [SerializeField] private BlocksPool level4;
        [SerializeField] private BlocksPool level5;
        [SerializeField] private BlocksPool level6;
        [SerializeField] private BlocksPool level7;
        [SerializeField] private BlocksPool level8;
        [SerializeField] private BlocksPool level9;
        [SerializeField] private BlocksPool level10;

        [Header("TUTORIAL POOLS")]
        [SerializeField] private BlocksPool tutorialPool;

        #endregion
        #region - Methods -

        public PlatformBlock[] CreatePool(int level, bool startBlock = false)
        {
            var list = new List<PlatformBlock>();

            if(GameManager.Instance.PlayingTutorial)
            {
                // Tutorial blocks come in a fixed order: Start, Normal, Monsters, Portal. Both
                // level and startBlock are ignored here.
                list.Add(GetRandomBlock(BlockType.Start, tutorialPool));
                list.Add(GetRandomBlock(BlockType.Normal, tutorialPool));
                list.Add(GetRandomBlock(BlockType.Monsters, tutorialPool));
                list.Add(GetRandomBlock(BlockType.Portal, tutorialPool));
            }
            else
            {
                if (startBlock) list.Add(GetRandomBlock(BlockType.Start, GetPool(level)));

                // Levels outside 1 to 10 match no case. Only the optional Start block is returned
                // then, taken from level1 through the fallback in GetPool.
                switch (level)
                {
                    case 1: list.AddRange(GenerateBlock(level1, 4, 20)); break;
                    case 2: list.AddRange(GenerateBlock(level2, 4, 20)); break;
                    case 3: list.AddRange(GenerateBlock(level3, 4, 20)); break;
                    case 4: list.AddRange(GenerateBlock(level4, 4, 20)); break;
                    case 5: list.AddRange(GenerateBlock(level5, 4, 20)); break;
                    case 6: list.AddRange(GenerateBlock(level6, 4, 20)); break;
                    case 7: list.AddRange(GenerateBlock(level7, 4, 20)); break;
                    case 8: list.AddRange(GenerateBlock(level8, 4, 20)); break;
                    case 9: list.AddRange(GenerateBlock(level9, 4, 20)); break;
                    case 10: list.AddRange(GenerateBlock(level10, 4, 20)); break;
                }

            }


            return list.ToArray();
        }
        
        /// <summary>
        /// Builds the same four tutorial blocks as CreatePool, without checking whether the
        /// tutorial is playing.
        /// </summary>
        public PlatformBlock[] CreateTutorialPool()
        {
            var list = new List<PlatformBlock>();
            list.Add(GetRandomBlock(BlockType.Start, tutorialPool));
            list.Add(GetRandomBlock(BlockType.Normal, tutorialPool));
            list.Add(GetRandomBlock(BlockType.Monsters, tutorialPool));
            list.Add(GetRandomBlock(BlockType.Portal, tutorialPool));


            return list.ToArray();
        }

        #region - Blocks Generator -

        /// <summary>
        /// Index 0 is never chosen for a special block, so it always ends up Normal.
        /// </summary>
        private PlatformBlock[] GenerateBlock(BlocksPool pool, int size, int includePowerUpPercentage)
        {
            var blocks = new PlatformBlock[size];

            // Random.Range with ints excludes the upper bound, so range runs from 1 to 100. The
            // value 20 passed by CreatePool gives a 20 percent chance of a power-up.
            var range = Random.Range(1, 101);
            var hasPower = range <= includePowerUpPercentage;


            // No power-up is placed while the player is invincible or no PlayerController exists.
            // In that case the block gets a single monster.
            if (hasPower && PlayerController.Instance != null && !PlayerController.Instance.invincible)
            {
                // With size 4, powerIndex is 1 or 2, so the power block and the monster block
                // after it fit at indices 1-2 or 2-3.
                var powerIndex = Random.Range(1, size - 1);
                blocks[powerIndex] = GetRandomBlock(BlockType.Power, pool);
                blocks[powerIndex + 1] = GetRandomBlock(BlockType.Monsters, pool);
            }
            else
            {
                // With size 4, the lone monster block lands at index 1, 2 or 3.
                var index = Random.Range(1, size);
                blocks[index] = GetRandomBlock(BlockType.Monsters, pool);
            }


            for (int i = 0; i < size; i++)
            {
                // Every slot left empty by the choices above becomes a Normal block.
                if (blocks[i] == null) blocks[i] = GetRandomBlock(BlockType.Normal, pool);
            }

            return blocks;
        }

        public PlatformBlock GetPortalBlock(int level)
        {
            return GetRandomBlock(BlockType.Portal, GetPool(level));
        }

        #endregion
        #region - Block Filter -
        public PlatformBlock GetRandomBlock(BlockType type, int level)
        {
            return GetRandomBlock(type, GetPool(level));
        }

        /// <summary>
        /// Expects each typed array to hold at least one non-null entry. A null pick is retried by
        /// calling itself again.
        /// </summary>
        private PlatformBlock GetRandomBlock(BlockType type, BlocksPool pool)
        {
            PlatformBlock[] typedArray = null;

            switch (type)
            {
                case BlockType.Start: typedArray = pool.start; break;
                case BlockType.Normal: typedArray = pool.normal; break;
                case BlockType.Monsters: typedArray = pool.monsters; break;
                case BlockType.Power: typedArray = pool.power; break;
                case BlockType.Portal: typedArray = pool.portal; break;
            }

            var block = typedArray[Random.Range(0, typedArray.Length)];

            if (block == null) block = GetRandomBlock(type, pool);

            return block;
        }

        private BlocksPool GetPool(int level)
        {
            switch (level)
            {
                case 1: return level1;
                case 2: return level2;
                case 3: return level3;
                case 4: return level4;
                case 5: return level5;
                case 6: return level6;
                case 7: return level7;
                case 8: return level8;
                case 9: return level9;
                case 10: return level10;
            }

            // Any level outside 1 to 10 falls back to the level1 pool.
            return level1;
        }
        #endregion
        #endregion
    }
}
