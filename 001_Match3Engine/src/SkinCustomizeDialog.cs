/*
 * Lets the player cycle through a character's skins and apply one. OnOpen expects the skin list
 * and the UILockedObject that opened the dialog, numbers the skins from zero into skinIds, and
 * starts on the character's current skin. The arrow methods wrap around that index, and
 * ApplyChoseSkin saves the pick on both the character and the origin element. Close resets all
 * state so the next open starts from an empty list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = System.Object;

public class SkinCustomizeDialog : BaseDialog
{
    public Image skinImg;

    private string _currentSkinId;
    private int _currentSkin = 0;
    private string _currentCharacterName;

    private UILockedObject uiObj;

    private Dictionary<int, string> skinIds = new Dictionary<int, string>();

    protected override void OnOpen(params Object[] param)
    {
        // Both parameters must be non-null for anything to load; otherwise the dialog opens with
        // no skins.
        if (param[0] != null && param[1] != null)
        {
            IEnumerable<CharacterSkin> skins = (IEnumerable<CharacterSkin>) param[0];
            UILockedObject originObj        = (UILockedObject)param[1];

            uiObj = originObj;
            
            int i = 0;
            foreach (var skin in skins)
            {
                skinIds.Add(i++, skin.Id);
            }
            
            _currentSkinId = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(originObj.Origin.ElementName).GetCurrentCharacterSkin();
            // If the current skin is not in the list, FirstOrDefault yields a default pair, so
            // index 0 is shown.
            _currentSkin = skinIds.FirstOrDefault(x => x.Value == _currentSkinId).Key;
            
            _currentCharacterName = originObj.Origin.ElementName;
            
            skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
        }
    }

    Sprite GetSpriteBySkinId(string skinId)
    {
        return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", skinId, true);
    }

    public void ShowNextSkin()
    {
        _currentSkin += 1;
        
        // Wraps forward: with 3 skins, index 2 goes to 3 and back to 0.
        if (_currentSkin > skinIds.Count - 1)
        {
            _currentSkin = 0;
        }
        
        skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
    }
    
    public void ShowPreviousSkin()
    {
        _currentSkin -= 1;
        
        if (_currentSkin < 0)
        {
            _currentSkin = skinIds.Count - 1;
        }
        skinImg.sprite = GetSpriteBySkinId(skinIds[_currentSkin]);
    }

    public void ApplyChoseSkin()
    {
        var character = MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(_currentCharacterName);

        if (character != null)
        {
            _currentSkinId = skinIds.FirstOrDefault(x => x.Key == _currentSkin).Value;
            character.SetCharacterSkin(_currentSkinId);
            
            ((UICollectionElement)(object)uiObj).ChangeSprite(_currentSkinId);

            uiObj = null;
        }
        
        Close();
    }

    public override void Close()
    {
        base.Close();

        // Clearing skinIds matters because OnOpen adds keys from 0, and Dictionary.Add throws on a
        // key that is still present.
        _currentCharacterName = String.Empty;
        _currentSkinId = String.Empty;
        _currentSkin = 0;
        
        skinIds.Clear();
    }

}
