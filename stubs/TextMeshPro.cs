// Stand-in for TextMeshPro (TMPro): a text component with its text and, from Graphic, its colour. Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [SerializeField] private string m_text = "";

        public virtual string text
        {
            get => m_text;
            // Only stores the string; TMPro also marks the text for redraw.
            set => m_text = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
