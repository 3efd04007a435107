/*
 * Sets a TextMeshPro element's character spacing from a per-language table and falls back to a
 * default value.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TextSpacingFixComponent : MonoBehaviour
{
    [SerializeField]
    float defSpacing;

    [SerializeField]
    List<TextSpacingFix> list;
    
    void OnEnable()
    {
        FixSpacing();
    }

    [ContextMenu("Apply spacing fix")]
    void FixSpacing()
    {
        var mesh = GetComponent<TMP_Text>();
        // The default is set first, so a language with no entry loses spacing left by the previous
        // language. Only the first matching entry is applied.
        mesh.characterSpacing = defSpacing;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                TextSpacingFix textSpacingFix = list[i];
                if (textSpacingFix.languageName == Language.CurrentLanguage())
                {
                    mesh.characterSpacing = list[i].spacingValue;
                    break;
                }
            }
        }
    }
}
