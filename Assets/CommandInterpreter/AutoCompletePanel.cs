/*
 * Shows completion hints as text rows cloned from a hidden template, and tracks one selected hint.
 * SetAutoCompleteTexts and Clear replace the hint list and resize the rows to match it.
 * NavigateNext and NavigatePrevious move the selection and only recolor the existing rows, and
 * GetSelectedHint returns null when nothing is selected.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AutoCompletePanel : MonoBehaviour
{
    /// <summary>
    /// Template row, hidden in Awake and cloned under this object's transform once per hint.
    /// </summary>
    [SerializeField] private TMP_Text originalText;
    
    private readonly List<TMP_Text> _autoCompleteTexts = new();
    private readonly List<string> _currentHints = new();
    /// <summary>
    /// -1 means no selection; any other value is an index into _currentHints.
    /// </summary>
    private int _selectedIndex = -1;
    
    [SerializeField] private Color normalColor = Color.white;
    [SerializeField] private Color selectedColor = Color.yellow;

    private void Awake()
    {
        originalText.gameObject.SetActive(false);
    }

    public void SetAutoCompleteTexts(IEnumerable<string> texts)
    {
        _currentHints.Clear();
        _currentHints.AddRange(texts);
        _selectedIndex = _currentHints.Any() ? 0 : -1;

        UpdateVisualHints();
    }

    public string GetSelectedHint()
    {
        return _selectedIndex >= 0 && _selectedIndex < _currentHints.Count 
            ? _currentHints[_selectedIndex] 
            : null;
    }

    public void NavigateNext()
    {
        if (_currentHints.Count == 0) return;
        // Wraps around: with 3 hints, index 2 moves to 0.
        _selectedIndex = (_selectedIndex + 1) % _currentHints.Count;
        UpdateHintColors();
    }

    public void NavigatePrevious()
    {
        if (_currentHints.Count == 0) return;
        // Adding Count keeps the value non-negative before the modulo: with 3 hints, index 0
        // becomes (0 - 1 + 3) % 3 = 2.
        _selectedIndex = (_selectedIndex - 1 + _currentHints.Count) % _currentHints.Count;
        UpdateHintColors();
    }

    public void Clear()
    {
        _currentHints.Clear();
        _selectedIndex = -1;
        UpdateVisualHints();
    }

    private void UpdateVisualHints()
    {
        // Extra rows are destroyed from the end, so the rows that remain keep their positions and
        // still match hint indices.
        while (_autoCompleteTexts.Count > _currentHints.Count)
        {
            var text = _autoCompleteTexts[^1];
            _autoCompleteTexts.RemoveAt(_autoCompleteTexts.Count - 1);
            Destroy(text.gameObject);
        }
        
        while (_autoCompleteTexts.Count < _currentHints.Count)
        {
            var text = Instantiate(originalText, transform);
            text.gameObject.SetActive(true);
            _autoCompleteTexts.Add(text);
        }

        for (int i = 0; i < _currentHints.Count; i++)
        {
            _autoCompleteTexts[i].text = _currentHints[i];
        }

        UpdateHintColors();
    }

    private void UpdateHintColors()
    {
        for (int i = 0; i < _autoCompleteTexts.Count; i++)
        {
            _autoCompleteTexts[i].color = (i == _selectedIndex) ? selectedColor : normalColor;
        }
    }
} 
