/*
 * Provides the base behavior for one book section page: it wires the home, previous and next
 * buttons to the shared BookManager. It also shows or hides those buttons by this section's
 * position, and enables Next only when a later section is unlocked. Subclasses add their own setup
 * through InitializeSection, which BookManager calls for every section.
 */
using Game;

using UnityEngine;
using UnityEngine.UI;

using Audio;

namespace Interfaces.V2
{
    public class BookSection : Page
    {
        #region PROPERTIES

        public string Name
        {
            get
            {
                // Returns the Unity object's name, not a field of its own.
                return name;
            }
        }

        #endregion

        #region FIELDS

        [Header("SECTION RELATED")]
        [SerializeField] public Section section;

        [Header("REFERENCES")]
        [SerializeField] private TitleInterface titleInterface;

        [Header("UI")]
        [SerializeField] private Button homeButton;
        [SerializeField] private Button previousSectionButton;
        [SerializeField] private Button nextSectionButton;

        #endregion

        #region METHODS

        private void Awake()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Listeners are added once, in Awake. Adding them again elsewhere would fire each
            // handler twice per click.
            homeButton.onClick.AddListener(GotToTitle);

            previousSectionButton.onClick.AddListener(BookManager.Instance.GoToPreviousSection);
            nextSectionButton.onClick.AddListener(BookManager.Instance.GoToNextSection);

            // The first section hides Previous, and the last index hides Next, so both buttons
            // show only on middle sections.
            previousSectionButton.gameObject.SetActive(section > 0);
            nextSectionButton.gameObject.SetActive((int)section < BookManager.Instance.NumberOfSections - 1);

            Debug.Log("Max allowed section:" + BookManager.Instance.GetMaxAllowedSection());

            // Next is clickable only while this section's enum value is below the unlocked limit.
            // With a limit of Dani, the Dani section itself gets a disabled Next.
            nextSectionButton.interactable = section < BookManager.Instance.GetMaxAllowedSection();
        }


        /// <summary>
        /// This runs again on every enable, so a limit raised while the page was inactive takes
        /// effect when it reappears.
        /// </summary>
        protected virtual void OnEnable()
        {
            Debug.Log("Max allowed section:" + BookManager.Instance.GetMaxAllowedSection());

            nextSectionButton.interactable = section < BookManager.Instance.GetMaxAllowedSection();
        }

        public virtual void InitializeSection()
        {

        }
       
        /// <summary>
        /// Passes the title page a callback that hides whichever section BookManager currently has
        /// as current, not necessarily this one.
        /// </summary>
        private void GotToTitle()
        {
            titleInterface.PreviousPage(() => BookManager.Instance.HideCurrentSection());
        }
        #endregion
    }
}
