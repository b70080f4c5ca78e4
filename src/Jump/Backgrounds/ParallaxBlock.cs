/*
 * Builds and scrolls one vertical column of parallax sprites. Beginning and repeat blocks stack
 * `elements` ParallaxElements upward in Start. While active, each frame moves them by the relative
 * object's vertical movement times speed. An element that drops below the death trigger makes a
 * repeat block recycle its lowest element to the top, and makes a beginning block destroy itself.
 * ParallaxManager's PhaseChanged rebuilds the block on Beginning, and on End it adds the end
 * sprites for end blocks.
 */
using UnityEngine;
using System.Collections.Generic;
using Utilities.Inspector;

namespace Jump.Backgrounds
{
    public class ParallaxBlock : MonoBehaviour
    {
        [Header("ELEMENTS")]
        [SerializeField] private ParallaxElement parallaxElementPrefab;

        [Header("SPRITES")]
        [SerializeField] private Sprite beginning;
        [SerializeField] private Sprite[] repeat;
        [SerializeField] private Sprite[] end;

        [Header("TYPE")]
        [SerializeField] private bool IsBeginning;
        [SerializeField] private bool IsRepeat;
        [SerializeField] private bool IsEnd;
        /// <summary>
        /// When set, end sprites are stacked above ParallaxManager.TopPosition instead of above
        /// this block's last element.
        /// </summary>
        [SerializeField] private bool goTop;
        /// <summary>
        /// Used as the sorting order of every element this block creates.
        /// </summary>
        [SerializeField] private int layer;

        [Header("STATES")]
        [ReadOnly] [SerializeField] private bool active;

        private Vector3 lastPosition;
        [HideInInspector] private List<ParallaxElement> parallaxElements = new List<ParallaxElement>();

        [Header("TWEAKS")]
        [SerializeField] private float speed = 0.1f;
        [SerializeField] private int elements = 3;
        /// <summary>
        /// Extra gap added between stacked sprites in CreateElements and OnEnd.
        /// </summary>
        [SerializeField] private float yOffset = 5;

        private void Awake()
        {
            // The subscription is removed in OnDestroy, so blocks that destroy themselves stop
            // receiving phase changes.
            ParallaxManager.PhaseChanged += TriggerEnd;

            if (IsEnd)
            {
                // Start later sets active to true for end blocks too, leaving their list empty
                // until OnEnd fills it.
                active = false;
            }
        }

        private void OnDestroy()
        {
            ParallaxManager.PhaseChanged -= TriggerEnd;
        }

        // Start is called before the first frame update
        void Start()
        {
            // Baseline for measuring movement, so the first Update compares against the position
            // at creation.
            lastPosition = ParallaxManager.Instance.relativeObject.position;
            if (IsRepeat || IsBeginning)
            {
                CreateElements();
            }
            else
            {
                active = true;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (active)
            {
                // Recycling runs before the move, so positions are checked as they stood after
                // last frame's movement.
                RepositionElements();
                float movement = ParallaxManager.Instance.relativeObject.position.y - lastPosition.y;
                if (movement != 0)
                {
                    // Example: the relative object rises 2 units and speed is 0.1, so the elements
                    // translate 0.2 units the same way. The baseline is updated only when there
                    // was movement.
                    MoveElements(movement * speed);
                    lastPosition = ParallaxManager.Instance.relativeObject.position;
                }
            }
        }

        void CreateElements()
        {
            float yPos = 0;

            for (int i = 0; i < elements; i++)
            {
                // Each element is parented to the block and placed yPos above the block's origin.
                ParallaxElement element = Instantiate(parallaxElementPrefab, transform.position + Vector3.up * yPos, Quaternion.identity, transform);
                parallaxElements.Add(element);
                element.Layer = layer;

                // With IsBeginning set, only the first, lowest element gets the beginning sprite;
                // the rest take random repeat sprites.
                if (i == 0 && IsBeginning)
                {
                    element.Sprite = beginning;
                }
                else
                {
                    element.Sprite = repeat[Random.Range(0, repeat.Length)];
                }

                // The next element starts one sprite height plus yOffset higher; heights of 10 and
                // yOffset 5 place elements at 0, 15 and 30.
                yPos += element.Height + yOffset;
            }
            active = true;
        }

        void MoveElements(float amount)
        {
            for (int i = 0; i < parallaxElements.Count; i++)
            {
                parallaxElements[i].MoveElement(amount);
            }
        }

        void RepositionElements()
        {
            for (int i = 0; i < parallaxElements.Count; i++)
            {
                // Compares each element's top edge with the death trigger's y, so an element must
                // be fully below the trigger to count.
                if (parallaxElements[i].TopY < ParallaxManager.Instance.deathTrigger.position.y)
                {
                    if (IsRepeat)
                    {
                        // Index 0 is the lowest element: elements are created bottom-up and
                        // recycled ones are appended, so moving the first to the end keeps the
                        // list ordered bottom to top.
                        ParallaxElement elementToMove = parallaxElements[0];

                        parallaxElements.Add(elementToMove);
                        parallaxElements.RemoveAt(0);

                        // After the move, Count-2 is the previous top element. The recycled one
                        // sits directly on it by height alone, without the yOffset gap
                        // CreateElements adds.
                        elementToMove.SetPositionOver(parallaxElements[(parallaxElements.Count - 2)]);
                        elementToMove.Sprite = repeat[Random.Range(0, repeat.Length)];
                    }
                    else if (IsBeginning)
                    {
                        // A beginning block removes itself as soon as one of its elements passes
                        // below the trigger.
                        Destroy(gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Phases other than Beginning and End are ignored.
        /// </summary>
        void TriggerEnd(ParallaxPhases phase)
        {
            switch (phase)
            {
                case ParallaxPhases.Beginning:
                    OnBeggining();
                    break;
                case ParallaxPhases.End:
                    OnEnd();
                    break;
            }
        }

        /// <summary>
        /// Destroys every current element and reruns Start, which resets the baseline and rebuilds
        /// beginning and repeat blocks or just reactivates other blocks.
        /// </summary>
        void OnBeggining()
        {
            for (int i = 0; i < parallaxElements.Count; i++)
            {
                Destroy(parallaxElements[i].gameObject);
            }
            parallaxElements.Clear();

            Start();

        }

        void OnEnd()
        {
            if (IsEnd)
            {
                float yPos = 0;

                for (int i = 0; i < end.Length; i++)
                {
                    Vector3 pos;

                    if (goTop)
                    {
                        // With yOffset 5 and sprite heights of 10, successive end sprites sit 5,
                        // 20 and 35 above the top position.
                        pos = ParallaxManager.Instance.TopPosition + (Vector3.up * (yOffset + yPos));
                    }
                    else
                    {
                        pos = parallaxElements[parallaxElements.Count - 1].transform.position + (Vector3.up * (yOffset + yPos));
                    }

                    // Sprites are placed in array order, with end[0] lowest.
                    ParallaxElement element = Instantiate(parallaxElementPrefab, pos, Quaternion.identity, transform);
                    parallaxElements.Add(element);
                    element.Layer = layer;
                    element.Sprite = end[i];

                    yPos += element.Height + yOffset;
                }
            }
        }
    }
}
