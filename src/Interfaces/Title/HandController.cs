/*
 * Drives the title screen's hand, which drops word spheres for the mini-tutorial.
 * StartPositioningWords fades in the tilt prompt over 0.6 seconds, shows the closed hand and fires
 * the animator's Position_Words trigger. Each PositionNextWord call opens the hand and spawns one
 * Sphere prefab at the spawner's position and rotation, parented to sphereParent. TitleInterface
 * assigns the titleInterface field in its own Awake, so that field must not be read before then.
 */
using UnityEngine;
using Utilities.Transitions;

namespace Interfaces.Title
{
    public class HandController : MonoBehaviour
    {
        [Header("PARTS")]
        [SerializeField] private Transform sphereSpawner = null;
        [SerializeField] private Transform sphereParent = null;

        [Header("PREFABS")]
        [SerializeField] private Sphere spherePrefab = null;
        
        [Header("SPRITES")]
        [SerializeField] private Sprite closedHand = null;
        [SerializeField] private Sprite openHand = null;

        private Animator animator;
        private SpriteRenderer spriteRenderer;

        [HideInInspector] public TitleInterface titleInterface;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            // Takes the first SpriteRenderer found on this object or its children, and both sprite
            // setters change only that one.
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }

        /// <summary>
        /// Inicia el ciclo de juego de posicionar las palabras
        /// </summary>
        public void StartPositioningWords()
        {
            Transition.FadeInCanvasGroup(titleInterface.tilt, 0.6f);
            SetCloseHandSprite();
            animator.SetTrigger("Position_Words");
        }

        /// <summary>
        /// Se encarga de instanciar la siguiente palabra a colocar y cambiar el sprite a la mano abierta
        /// </summary>
        public void PositionNextWord()
        {
            SetOpenHandSprite();
            Instantiate(spherePrefab, sphereSpawner.position, sphereSpawner.rotation, sphereParent);
        }

        public void SetCloseHandSprite()
        {
            spriteRenderer.sprite = closedHand;
        }

        public void SetOpenHandSprite()
        {
            spriteRenderer.sprite = openHand;
        }
    }
}
