/*
 * Fills a Button's highlighted, pressed and disabled sprites from three asset-bundle sprite slots.
 * Loading happens on enable or on request, and Clear resets the whole sprite state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonAssetReference : BaseAssetReference
{
	private bool isLoaded = false;
    public AssetBundleSprite highLightedAsset = new AssetBundleSprite();
    public AssetBundleSprite pressedAsset = new AssetBundleSprite();
    public AssetBundleSprite disabledAsset = new AssetBundleSprite();

    public override AssetType GetAssetType()
    {
        return AssetType.Button;
    }

    public override void LoadObject()
    {
        Button com = this.GetComponent<Button>();
        if (com == null)
        {
            Debug.LogError("button component is null");
            return;
        }
        // SpriteState is a struct, so the edits below go to this copy and take effect only when it
        // is assigned back to the button.
        SpriteState state = com.spriteState;
        {
            Sprite sp = highLightedAsset.GetSource();
            // A slot with no sprite keeps the button's current sprite for that state instead of
            // clearing it, and the pressed and disabled slots behave the same way.
            if (sp != null)
            {
                state.highlightedSprite = sp;
            }
        }
        {
            Sprite sp = pressedAsset.GetSource();
            if (sp != null)
            {
                state.pressedSprite = sp;
            }
        }
        {
            Sprite sp = disabledAsset.GetSource();
            if (sp != null)
            {
                state.disabledSprite = sp;
            }
        }
        com.spriteState = state;
    }

    public override void Clear()
    {
        Button com = this.GetComponent<Button>();
        if (com != null)
        {
            // A default SpriteState removes all three state sprites, including any that did not
            // come from these slots.
            com.spriteState = new SpriteState();
        }
    }

    public override bool NeedLoad()
    {
        return true;
    }

    /// <summary>
    /// Loads each time the component becomes enabled while isLoaded is false.
    /// </summary>
    void OnEnable()
    {
        if (isLoaded)
        {
            return;
        }
        LoadObject();
    }
}
