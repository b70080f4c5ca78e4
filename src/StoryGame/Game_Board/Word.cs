/*
 * Lays out one word on the page across several text meshes and returns its width so the caller can
 * place it. A monster word starts fully hidden until AppearText, and ChangeColor recolors every
 * mesh.
 */
using StoryGame.Management;
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class Word : MonoBehaviour
    {

        [Header("DATA")]
        [SerializeField]
        private string word;

        [Header("ENVIRONMENT")]
        [SerializeField]
        TMPro.TextMeshPro[] textMeshes;

        public float Initialize(string word, bool hasMonster = false)
        {
            // The second mesh is hidden on every call, which requires at least two meshes;
            // AppearText reveals it again.
            textMeshes[1].gameObject.SetActive(false);
            this.word = word;
            for (int i = 0; i < textMeshes.Length; i++)
            {
                textMeshes[i].text = word;
            }
            transform.localEulerAngles = Vector3.zero;
            for (int i = 0; i < textMeshes.Length; i++)
            {
                // Forcing the mesh update refreshes the bounds immediately, so the width returned
                // below matches the new text rather than the previous word.
                textMeshes[i].ForceMeshUpdate();
            }
            if (hasMonster)
            {
                for (int i = 0; i < textMeshes.Length; i++)
                {
                    textMeshes[i].gameObject.SetActive(false);
                    
                }
            }
            return (textMeshes[0].bounds.size.x);
        }
        public float Initialize(GameWord gameWord, bool hasMonster = false)
        {
            return Initialize(gameWord.word,hasMonster);
        }
        public void ChangeColor(Color color)
        {
            for (int i = 0; i < textMeshes.Length; i++)
            {
                textMeshes[i].color = color;
            }
        }
        public void AppearText()
        {
            // Outside book mode, the second mesh turns white here, overriding any earlier
            // ChangeColor on it.
            if(!Game.GameManager.Instance.isBook)
                textMeshes[1].color = Color.white;
            for (int i = 0; i < textMeshes.Length; i++)
            {
                textMeshes[i].gameObject.SetActive(true);
            }
        }
    }
}
