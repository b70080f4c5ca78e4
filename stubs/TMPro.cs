// Stand-in for TextMesh Pro (TMPro): text components with a text string, a colour (from Graphic) and
// bounds measured from the text when ForceMeshUpdate runs. Written from the callers; not TextMesh Pro's code.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        /// <summary>Width of one character, in units, at scale 1.</summary>
        public const float CharacterWidth = 0.5f;

        [SerializeField] private string m_text = "";
        private Vector3 measuredSize;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        /// The text's extent as last measured by ForceMeshUpdate: CharacterWidth per character wide,
        /// 1 high, centred on the object's position.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, measuredSize); }
        }

        public void ForceMeshUpdate()
        {
            int characters = m_text == null ? 0 : m_text.Length;
            measuredSize = new Vector3(CharacterWidth * characters, 1f, 0f);
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
