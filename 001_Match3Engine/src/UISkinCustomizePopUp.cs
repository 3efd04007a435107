/*
 * Popup for choosing a character skin. SetData numbers the offered skins 0..n-1, starts at the
 * character's current skin and shows its sprite from the commonresources bundle. The next and
 * previous buttons step through the indices with wrap-around. ApplyChoseSkin saves the chosen id
 * on the character and updates the calling map object's sprite. Closing clears the skin table, so
 * SetData must run again before each use.
 */
using CharacterSystem;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UISkinCustomizePopUp : UIPopupWindow
{
    public Image skinImg;
    
    private string _currentSkinId;
    private string _currentCharacterName;
    private Dictionary<int, string> skinIds = new Dictionary<int, string>();
    private UILockedObject uiObj;
    private int _currentSkin;
    
    public void SetData(IEnumerable<CharacterSkin> skins, UILockedObject elUI)
    {
        uiObj = elUI;
        int count = 0;
        foreach (CharacterSkin skin in skins)
        {
            // Indices follow the enumeration order of the skins passed in.
            skinIds.Add(count++, skin.Id);
        }

        _currentSkinId = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(elUI.Origin.ElementName).GetCurrentCharacterSkin();
        // If the current skin is not among those offered, FirstOrDefault yields key 0, so the
        // first skin is shown.
        _currentSkin = skinIds.FirstOrDefault(x => x.Value == _currentSkinId).Key;
        _currentCharacterName = elUI.Origin.ElementName;
        skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
    }

    private Sprite GetSpriteBySkinId(string skinId)
    {
        return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", skinId, true);
    }

    public void ShowNextSkin()
    {
        _currentSkin++;
        // Wraps past the last index back to 0; with 3 skins, index 3 becomes 0.
        if (_currentSkin > skinIds.Count - 1)
        {
            _currentSkin = 0;
        }
        
        skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
    }

    public void ShowPreviousSkin()
    {
        _currentSkin--;
        // Wraps below zero to the last index; with 3 skins, -1 becomes 2.
        if (_currentSkin < 0)
        {
            _currentSkin = skinIds.Count - 1;
        }
        
        skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
    }

    public void ApplyChoseSkin()
    {
        var currentCharacter = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(_currentCharacterName);
        if (currentCharacter != null)
        {
            // Maps the shown index back to its skin id before saving it on the character.
            _currentSkinId = skinIds.FirstOrDefault(x => x.Key == _currentSkin).Value;
            currentCharacter.SetCharacterSkin(_currentSkinId);
            uiObj.ChangeSprite(_currentSkinId);
            uiObj = null;
        }

        CloseWindow();
    }

    public override void CloseWindow()
    {
        _currentCharacterName = string.Empty;
        _currentSkinId = string.Empty;
        _currentSkin = 0;
        skinIds.Clear();
        base.CloseWindow();
    }
}
