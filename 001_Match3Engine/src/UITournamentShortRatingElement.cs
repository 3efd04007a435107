/*
 * Compact tournament rating row showing a position, a name and an icon. The icon is either a
 * downloaded square profile picture or, when the download reports an error, a bundle sprite chosen
 * from the entry id's last character.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITournamentShortRatingElement : MonoBehaviour
{
    public TextMeshProUGUI itemPosition;
    public TextMeshProUGUI playerName;
    public Image icon;

    private void LoadRandomImage(string itemDTOId)
    {
        var prefix = "iconTournament";
        // The id must be non-empty. An id ending in 7 loads iconTournament7, and a missing sprite
        // leaves the current icon in place.
        var index = itemDTOId.Substring(itemDTOId.Length - 1);
        var spriteObj =
            MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>(
                assetBundle: "commonresources", asset: prefix + index);
        {
            if (spriteObj != null)
            {
                icon.sprite = spriteObj;
            }
        }
    }
    
    private void LoadImageFromFBAccount(string fbId, string id)
    {
        var url = "https://graph.facebook.com/" + fbId + "/picture?type=square";
        StartCoroutine(GetUserImage(url, id));
    }

    public IEnumerator GetUserImage(string url, string id)
    {
        WWW www = new WWW(url);
        // The coroutine waits here until the download completes or fails.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogFormat("Error: {0}", www.error);
            LoadRandomImage(id);
        }
        else
        {
            Texture2D tex = www.texture;
            // The whole texture is used, and Vector2.zero puts the pivot at the bottom-left
            // corner.
            icon.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        }
        www.Dispose();
    }
}
