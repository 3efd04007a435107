/*
 * Serializable pair that links a thematic skin name to an offer card prefab.
 */
using System;

[Serializable]
public class UIThematicOfferVariant
{
    public string name;
    public UINewBankOfferElement element;
}
