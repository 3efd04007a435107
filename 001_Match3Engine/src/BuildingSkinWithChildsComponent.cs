/*
 * Passes a skin change on to a list of nested skin components while keeping itself active; when
 * onlyActivate is set, deselection is ignored entirely. OnComplete, reached through the base
 * ForceSetSkin, applies the last stored value.
 */
using UnityEngine;

public class BuildingSkinWithChildsComponent : BuildingSkinComponent
{
    public bool onlyActivate;
    [Tooltip("Components type of BuildingSkinChildItem (BuildingSkinHideChildItem etc.)")]
    public BuildingSkinComponent[] buildingSkinChildItems;
    private bool _value;

    public override void ForceSetSkin(bool value)
    {
        _value = value;
        base.ForceSetSkin(value);
    }

    public override void SetSkin(bool value)
    {
        if(onlyActivate && !value)
        {
            return;
        }
        _value = value;
        // The object stays active here; hiding is left to the nested components.
        gameObject.SetActive(true);

        for (int i = 0, len = buildingSkinChildItems.Length; i < len; i++)
        {
            buildingSkinChildItems[i].SetSkin(value);
        }
    }

    public override void OnComplete()
    {
        gameObject.SetActive(_value);
    }
}
