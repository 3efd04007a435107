/*
 * Tutorial step that turns on the HUD booster panel, then highlights it with the mask and popup
 * described by its serialized step data. The step's end is left to the serialized button-click
 * condition it hands back.
 */
using System;
using System.Collections;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine.FUE
{
	[NodeGroup("Action")]
	public class FUEBoosterPanelAction : FUEShowUIAction
	{
	    [SerializeField]
	    protected FUESearchBoosterPanelStepData data;
	    
	    [SerializeField]
	    protected FUEWaitUntilButtonClickedCondition condition;

	    public override IEnumerator PlayAction()
	    {
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.EnableBoosterPanel();

            var scale = data.GetScale();
            var pos = data.GetPosition();

			ShowMask(data.maskProperties, pos, 0f, 1f, 2.0f * scale, scale);
			// Only the first shown position is used, so popupShownPositions must hold at least one
			// entry.
			ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
			ShowAdditionalItems();
			yield break;
		}

	    public override FUEBaseStepData GetActionData()
	    {
	        return data;
	    }

	    public override FUECondition GetActionFinishCondition()
	    {
	        return condition;
	    }
    }                                  
}
