/*
 * Shows one word as two stacked TextMeshPro labels, a normal one and a highlight. It returns the
 * width of the normal text so callers can lay words out in a row. The caller can hide the normal
 * label to leave room for a monster, and can turn on the highlight label.
 */
using TMPro;
using UnityEngine;

using Utilities.Inspector;

namespace StoryGame.Game_Board
{
    public class SegmentWord : MonoBehaviour
    {
        #region FIELDS

        [Header("DATA")]
        [ReadOnly] [SerializeField] private string word;

        [Header("ENVIRONMENT")]
        [SerializeField] private TextMeshProUGUI normal;
        [SerializeField] private TextMeshProUGUI highlight;

        #endregion

        #region PROPERTIES


        #endregion

        #region METHODS 

        public float Initialize(string word, bool hasMonster = false)
        {
            this.word = word;
            normal.text = word;
            // Both labels get the same text, so turning on the highlight shows the same word.
            highlight.text = word;

            transform.localEulerAngles = Vector3.zero;

            // The mesh is rebuilt right away so the bounds read below reflect the new word and not
            // the previous text.
            normal.ForceMeshUpdate();

            if (hasMonster)
            {
                // Only the normal label is hidden, but the caller still gets the word's measured
                // width back.
                normal.gameObject.SetActive(false);
            }

            return normal.bounds.size.x;
        }

        //Changes the color of the word
        public void ChangeColor(Color color)
        {
            // Only the normal label is recolored, and the highlight label keeps its own color.
            normal.color = color;
        }

        public void Highlight()
        {
            // Nothing in this class turns the highlight off again.
            highlight.gameObject.SetActive(true);
        }

        #endregion
    }
}
