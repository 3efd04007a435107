/*
 * Reapplies the inherited text style whenever the language switches or the component is enabled.
 */
using UnityEngine;

public class LocalizedTextStyleComponent : TextStyleComponent, ILocalize
{
    public void OnLanguageSwitch()
    {
        ApplyStyle();
    }

    private void OnEnable()
    {
        ApplyStyle();
    }
}
