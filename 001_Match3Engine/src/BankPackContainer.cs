/*
 * Rebuilds and shows the UI pack elements for one offer placement. UpdatePacks destroys any
 * existing elements, looks up the offer for placementId, and creates one hidden element per active
 * pack under _parentRoot. ShowOffers then activates the first of them and moves them under a given
 * parent. UpdatePacks must run first, because ShowOffers works only from the uiPacks list that it
 * fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BankPackContainer
{
    public string placementId;
    [SerializeField] private RectTransform _parentRoot;

    /// <summary>
    /// Not serialized, so it starts empty after load and is filled only by UpdatePacks.
    /// </summary>
    [NonSerialized] public List<UiPackElement> uiPacks = new List<UiPackElement>();

    public void UpdatePacks()
    {
        foreach (var pack in uiPacks)
        {
            GameObject.Destroy(pack.gameObject);
        }

        uiPacks.Clear();

        var offer = GameManager.Managers.OfferManagerGetter.GetOfferByPlacement(placementId);
        if (offer != null)
        {
            var packs = offer.GetActivePacks();
            foreach (var offerPack in packs)
            {
                var assetPack = offer.GetAssets().GetUiElementPrefab(offerPack.GetSkinId());
                var packGameObject = GameObject.Instantiate(assetPack, _parentRoot);
                var pack = packGameObject.GetComponent<UiPackElement>();
                uiPacks.Add(pack);
                pack.InitView(offerPack, offer);
                // Elements are created inactive, so none appear until ShowOffers turns them on.
                pack.gameObject.SetActive(false);
            }
        }
    }

    public void ShowOffers(int capacity, RectTransform packsParent)
    {
        // A capacity of zero or less shows every pack. For example, capacity 3 with 5 packs shows
        // 3, and capacity 3 with 2 packs shows 2.
        var showCount = capacity <= 0 ? uiPacks.Count : Math.Min(capacity, uiPacks.Count);
        for (var index = 0; index < showCount; index++)
        {
            if (index < showCount)
            {
                uiPacks[index].gameObject.SetActive(true);
                uiPacks[index].transform.SetParent(packsParent);
                // Moving each element to the end keeps the packs in list order among the new
                // parent's children.
                uiPacks[index].transform.SetAsLastSibling();
                uiPacks[index].CalculateLayout();
            }
            else
            {
                uiPacks[index].gameObject.SetActive(false);
            }
        }
    }
}
