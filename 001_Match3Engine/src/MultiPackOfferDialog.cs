/*
 * Fills the offer layout. When there are fewer active packs than _packsCount, placeholder elements
 * from the bought-element prefab fill the gap first. Then each active pack gets its own prefab by
 * skin id, with its view, layout and button set up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class MultiPackOfferDialog : OfferRedesignDialog
{
    [SerializeField] protected int _packsCount = 0;
    [SerializeField] protected int _boughtElementIndex = 0;

    public override void LoadPack()
    {
        var packs = _offer.GetActivePacks().ToList();

        if (packs.Count < _packsCount)
        {
            // With _packsCount 3 and one active pack, two placeholders are created and left
            // uninitialised. They are added before the real packs.
            for (int i = 0; i < _packsCount - packs.Count; i++)
            {
                var t = Instantiate(_offer.GetAssets().GetUiElementPrefab(_boughtElementIndex), _offerElementRect)
                    .GetComponent<UIOfferPackElement>();
                AssetReferenceUtils.LoadAssets(t.gameObject);
            }
        }


        foreach (var pack in packs)
        {
            var t = Instantiate(_offer.GetAssets().GetUiElementPrefab(pack.GetSkinId()), _offerElementRect)
                .GetComponent<UIOfferPackElement>();

            AssetReferenceUtils.LoadAssets(t.gameObject);

            t.InitView(pack, _offer);
            t.CalculateLayout();
            // Each pack button calls OnDeclineButtonClick.
            t.InitButton(() => { OnDeclineButtonClick(); });
        }
    }
}
