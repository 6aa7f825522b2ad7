/*
 * Wraps a TextMeshPro text so its starting string serves as a format template. UpdateText fills
 * the placeholders, ChangeText overwrites the text and ResetText restores the template. Implicit
 * conversions create the wrapper from a TMP_Text and unwrap it.
 */
using TMPro;

namespace _02.Scripts.Util
{
    public class TMPFormatText
    {
        private readonly TMP_Text _text;
        private readonly string _originalText;
        
        private TMPFormatText(TMP_Text text)
        {
            _text = text;
            // Read once here, so ChangeText never alters the template.
            _originalText = _text.text;
        }
        
        public void UpdateText(params object[] args) => _text.text = string.Format(_originalText, args);
        
        public void ChangeText(string text) => _text.text = text;
        
        public void ResetText() => _text.text = _originalText;
        
        public static implicit operator TMPFormatText(TMP_Text text) => new TMPFormatText(text);
        public static implicit operator TMP_Text(TMPFormatText tmpFormatText) => tmpFormatText._text;
        public static implicit operator string(TMPFormatText tmpFormatText) => tmpFormatText._text.text;
    }
}
