/*
 * Tests TMPFormatText wrapped around a TMP label. UpdateText formats the label's original text,
 * ChangeText replaces the text, and ResetText restores the original.
 */
using _02.Scripts.Util;
using TMPro;
using UnityEngine;
using Xunit;

public class TMPFormatTextTests
{
    private static TMP_Text CreateText(string text)
    {
        var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    [Fact]
    public void UpdateTextFormatsTheOriginalText()
    {
        var label = CreateText("HP {0}/{1}");
        // An implicit conversion wraps the label, whose current text becomes the kept format.
        TMPFormatText text = label;

        text.UpdateText(3, 10);
        Assert.Equal("HP 3/10", label.text);
        // The second call formats "HP {0}/{1}" again, not the already formatted "HP 3/10".
        text.UpdateText(4, 10);
        Assert.Equal("HP 4/10", label.text);
        Object.Destroy(label.gameObject);
    }

    [Fact]
    public void ChangeTextIsUndoneByResetText()
    {
        var label = CreateText("HP {0}/{1}");
        TMPFormatText text = label;

        text.ChangeText("Dead");
        // The string conversion returns the label's current text.
        Assert.Equal("Dead", (string)text);
        text.ResetText();
        Assert.Equal("HP {0}/{1}", (string)text);
        Object.Destroy(label.gameObject);
    }
}
