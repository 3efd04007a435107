/*
 * Serializable pairing of a language code with its spacing value.
 */
using System;

[Serializable]
public struct TextSpacingFix
{
    public LanguageCode languageName;
    public float spacingValue;
}
