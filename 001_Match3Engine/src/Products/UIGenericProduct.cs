/*
 * Product view that, when its reward is assigned, replaces its art with a reward prefab loaded
 * from the "base_ui" bundle and sets the amount text.
 */
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Products
{
    public class UIGenericProduct : UIBaseProduct
    {
        public RectTransform container;
        private GameObject art;
        
        public override BaseReward Origin
        {
            get => base.Origin;
            set
            {
                // The previous art is destroyed first, so reassigning Origin does not stack
                // prefabs in the container.
                if (art)
                {
                    Clear();
                }
                // For example, a prefab name "Coins" gives the path
                // Assets/Prefabs/Dialogs/RewardPrefabs/Coins.prefab.
                var path = string.Format("Assets/Prefabs/Dialogs/RewardPrefabs/{0}.{1}", value.GetUIPrefabName(), "prefab");

                var uiPrefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAsset<GameObject>("base_ui", path);
                
                if (uiPrefab != null)
                {
                    art = Instantiate(uiPrefab, container);

                    var uiItem = art.GetComponent<UIRewardItem>();
                    uiItem.SetText();
                    text.text = UIRewardItem.GetUIText(value.GetRewardType(), value.GetAmount());
                }

                // base.Origin is set even when no prefab was found, which leaves the container
                // empty.
                base.Origin = value;
            }
        }
                
        public void Clear() => Destroy(art);
    }
}
