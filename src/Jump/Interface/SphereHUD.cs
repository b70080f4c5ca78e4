/*
 * One HUD word sphere. Obtained spawns a particle effect under the main camera at the sphere's
 * position, writes the word into every text, and swaps the image to the acquired sprite with a
 * white tint.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Jump.Interface
{
    public class SphereHUD : MonoBehaviour
    {
        [Header("ELEMENTS")]
        [SerializeField] private TextMeshProUGUI[] texts;
        [SerializeField] private Image image;

        [Header("SPRITES")]
        [SerializeField] private Sprite aquiredImage;

        [Header("PARTICLES")]
        [SerializeField] private GameObject aquireWordParticle;

        public void Obtained(string sphereText)
        {
            Instantiate(aquireWordParticle, transform.position, Quaternion.identity, JumpGame.Instance.mainCamera.transform);
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = sphereText;
                // Rebuilds the text mesh at once instead of waiting for the next layout pass.
                texts[i].ForceMeshUpdate();
            }
            // Falls back to an Image on this same object when none is assigned.
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            image.sprite = aquiredImage;
            image.color = Color.white;
        }
    }
}
