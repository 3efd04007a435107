/*
 * Serializable holder of a match-3 type, a promo type string and a level.
 */
using System;

[Serializable]
public class AdditionalMatch3Data {
    public Match3Engine.Match3Type type;
    public string promoType;
    public int level;
}
