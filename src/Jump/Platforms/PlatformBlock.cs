/*
 * One vertical block of platforms in the jump level. Initialize receives its manager, picks a
 * background sprite for its section, sets up the debug label and may hide its crystals. Update
 * then asks the manager to remove the block once its top passes below the destruction trigger.
 * While the manager is returned, Update instead destroys non-immune blocks that rise above the
 * activation trigger.
 */
using UnityEngine;
using Jump.Backgrounds;
using Jump.Platforms.Pools;
using Utilities.Inspector;
using UnityEngine.UI;

namespace Jump.Platforms
{
    public class PlatformBlock : MonoBehaviour
    {
        public BlockType type = BlockType.None;
        [Header("INFORMATION")]
        public int level = 1; //This is important to match a parent block with a child block, so they can be teleported as one

        [SerializeField] private bool immunity = false; //Used to restart the game, which requires that all blocks are instantiated again instead of being moved
        [Header("DEBUG")]
        [SerializeField] private Text feedbackText;

        private PlatformBlocksManager platformBlocksManager;

        private float crystalsChance = 2.0f;

        [Header("REFERENCES")]
        [SerializeField] private Transform topLimit;
        [SerializeField] private SpriteRenderer background;

        public float VerticalSize
        {
            get
            {
                // Height from the block's origin to its top marker; for example, an origin at y 2
                // and a top marker at y 12 give 10.
                return topLimit.position.y - this.transform.position.y;
            }
        }

        public void Initialize(PlatformBlocksManager platformBlocksManager, BackgroundSection backgroundSection, bool immunity)
        {
            this.immunity = immunity;
            this.platformBlocksManager = platformBlocksManager;

            // Only the four listed sections change the sprite; any other value keeps the prefab's
            // sprite.
            switch (backgroundSection)
            {
                case BackgroundSection.Start:
                    background.sprite = BackgroundsPool.GetStartBackground();

                    break;
                case BackgroundSection.Middle:
                    background.sprite = BackgroundsPool.GetMiddleBackground();

                    break;
                case BackgroundSection.Pre_End:
                    background.sprite = BackgroundsPool.GetPre_EndBackground();

                    break;
                case BackgroundSection.End:
                    background.sprite = BackgroundsPool.GetEndBackground();

                    break;
            }

            if (feedbackText != null)
            {
                LevelFeedback();
            }

            // Crystals are rolled outside the tutorial, or inside it once the stored Tutorial flag
            // is true; otherwise they stay as in the prefab.
            if (!Game.GameManager.Instance.PlayingTutorial || PlayerPrefsX.GetBool("Tutorial"))
            {
                CrystalAppearanceChance();
            }
        }

        public void Update()
        {
            if (JumpGame.Instance.platformBlocksManager.returned)
            {
                if (!immunity)
                {
                    if (this.transform.position.y > JumpGame.Instance.activationTrigger.position.y)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
            else
            {
                if (this.topLimit.position.y < JumpGame.Instance.destructionTrigger.position.y)
                {
                    this.platformBlocksManager.RemoveBlock(this);
                }
            }
        }

        private void CrystalAppearanceChance()
        {
            // The integer Range excludes 101, so values run from 0 to 100. With a chance of 2, the
            // rolls 0, 1 and 2 keep the crystals, about 3 in 101.
            bool appearance = Random.Range(0, 101) <= crystalsChance;

            if (!appearance)
            {
                var crystals = GetComponentsInChildren<Collectibles.Crystal>();

                if (crystals != null && crystals.Length > 0)
                {
                    for (int i = 0; i < crystals.Length; i++)
                    {
                        crystals[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        private void LevelFeedback()
        {
            if (!JumpGame.Instance.enableDebug)
            {
                feedbackText.text = string.Empty;
            }
            else
            {
                feedbackText.text = this.gameObject.name.Replace("(Clone)", string.Empty);

                // In debug mode, a copy of the label is placed 16.5 units above the original, so
                // the block's name shows at two heights.
                var aux = Instantiate(this.feedbackText.gameObject, this.feedbackText.transform.position, this.feedbackText.transform.rotation, this.feedbackText.transform.parent);
                var copyText = aux.GetComponentInChildren<Text>();
                copyText.text = this.feedbackText.text;
                aux.transform.position += Vector3.up * 16.5f;
            }
        }
    }
}
