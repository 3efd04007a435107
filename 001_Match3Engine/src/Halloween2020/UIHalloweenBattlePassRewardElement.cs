/*
 * Battle pass reward element that, when the pack has its own prefab, instantiates it once into the
 * generic product container and hides that container's text. A pack without a prefab uses the base
 * rendering.
 */
using Products;
using SpecialEvents.BattlePass;
using UnityEngine;
using Object = UnityEngine.Object;
namespace Halloween2020
{
    public class UIHalloweenBattlePassRewardElement : UIBattlePassRewardElement
    {
        /// <summary>
        /// Kept so repeated InitRewardsUI calls do not add further copies.
        /// </summary>
        GameObject _rewardPrefab;
        protected override void InitRewardsUI()
        {
            if(pack.GetPrefab() != null)
            {
                var container = artContainer as UIGenericProduct;

                // Nothing is shown when artContainer is not a UIGenericProduct.
                if(_rewardPrefab == null && container != null)
                {
                    _rewardPrefab = Object.Instantiate(pack.GetPrefab());
                    _rewardPrefab.transform.SetParent(container.container, false);
                    container.text.gameObject.SetActive(false);
                }
            }
            else
            {
                base.InitRewardsUI();
            }
        }


    }
}
