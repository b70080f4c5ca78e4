/*
 * Acts as a single shared access point for the book's sections: it holds the current section and
 * the furthest unlocked section, and saves the latter in PlayerPrefs. Enum values of Section are
 * used directly as indexes into the sections array, so array order must match enum order.
 * Navigation moves forward only up to the unlocked limit, moves back freely, and
 * SetMaxAllowedSection only ever raises that limit.
 */
using UnityEngine;
using Game;

using Utilities.Inspector;

namespace Interfaces.V2
{
    public class BookManager : MonoBehaviour
    {
        public static BookManager Instance
        {
            get
            {
                // Assigned in Start, so this returns null to any code that reads it before this
                // component's Start has run.
                return instance;
            }
        }

        public int NumberOfSections
        {
            get
            {
                return sections.Length;
            }
        }

        private static BookManager instance;

        #region FIELDS

        [Header("SECTIONS")]
        [SerializeField] private BookSection[] sections;

        [Header("CHARACTER SELECTION")]
        [SerializeField] public CharacterSelection characterSelection;

        [Header("STATES")]
        [ReadOnly] [SerializeField] private Section maxAllowedSection;
        [ReadOnly] [SerializeField] private Section currentSection;

        #endregion

        #region METHODS

        private void Start()
        {
            instance = this;

            Initialize();
        }

        private void Initialize()
        {
            // Both values start from the saved maximum, defaulting to 0, so the book opens on the
            // furthest unlocked section and not on the first one.
            maxAllowedSection = currentSection = (Section)PlayerPrefs.GetInt("MaxAllowedSection", 0);

            for (int i = 0; i < sections.Length; i++)
            {
                // Each section's own setup runs only after the saved limit has been loaded, so
                // sections that read GetMaxAllowedSection during setup see the saved value.
                sections[i].InitializeSection();
            }
        }

        public Section GetMaxAllowedSection()
        {
            return maxAllowedSection;
        }

        /// <summary>
        /// Takes the name of a finished section and unlocks the section after it. A name with no
        /// case leaves the value at Tutorial.
        /// </summary>
        public void SetMaxAllowedSection(string name)
        {
            Section nextMaxSection = Section.Tutorial;

            switch(name)
            {
                case "Comic 1":
                    nextMaxSection = Section.Tutorial;
                    break;
                case "Tutorial":
                    nextMaxSection = Section.Dani;
                    break;
                case "Dani":
                    nextMaxSection = Section.Reglas;
                    break;
                case "Reglas":
                    nextMaxSection = Section.Tassie;
                    break;
                case "Tassie":
                    nextMaxSection = Section.Tassie;
                    break;
            }

            Debug.Log("SECTION CHANGE: " + name + " to " + nextMaxSection);

            // Comparison uses the enum's underlying values, so the limit never goes down. If the
            // limit is already Reglas, finishing "Tutorial" yields Dani, which is not greater, so
            // nothing is saved.
            if (nextMaxSection > maxAllowedSection)
            {
                PlayerPrefs.SetInt("MaxAllowedSection", (int)(maxAllowedSection = nextMaxSection));
            }
        }

        #region APPEAR / DISAPPEAR

        public void AppearCurrentSection()
        {
            sections[(int)currentSection].Appear();
        }

        public void SetSection(Section newSection)
        {
            currentSection = newSection;
        }

        public void HideCurrentSection()
        {
            sections[(int)currentSection].Disappear();
        }

        #endregion

        #region STORY NAV BUTTONS

        public void GoToNextSection()
        {
            int currentSection = (int)this.currentSection;

            // Moving forward from index 1 with a limit of 2 goes to 2. From index 2 with the same
            // limit, it only logs.
            if (currentSection + 1 <= (int)maxAllowedSection)
            {
                // The next section is told to appear before the current one hides.
                sections[currentSection + 1].Appear();
                sections[currentSection].Hide();

                this.currentSection = (Section)(currentSection + 1);
            }
            else
            {
                Debug.Log("You are on the last section.");
            }
        }

        public void GoToPreviousSection()
        {
            int currentSection = (int)this.currentSection;

            // Moving backward checks only the lower bound, not the unlocked limit.
            if (currentSection - 1 >= 0)
            {
                // The local currentSection is captured by the lambda, so the old section disappears
                // only after the earlier one has finished showing.
                sections[currentSection - 1].Show(() => sections[currentSection].Disappear());

                this.currentSection = (Section)(currentSection - 1);
            }
            else
            {
                Debug.Log("You are on the first section.");
            }
        }

        #endregion

        #endregion
    }
}
