/*
 * Energy-bar tutorial variant that reuses the inherited step data and finish condition but skips
 * waiting for an energy pickup. Instead it locks the HUD buttons, waits a second, and then waits
 * until CanISolveGravity turns false before showing the mask and popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine.FUE
{
	[NodeGroup("Action")]
	public class FUEChargeEnergyAction : FUEEnergyBarAction
	{

		[SerializeField] public Vector2 centerSlot;

		public override IEnumerator PlayAction()
		{
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.DisableButtons();
            yield return new WaitForSeconds(1f);
            // Polls once per frame, so the popup stays hidden for as long as CanISolveGravity
            // keeps returning true.
            while (MonoSingleton<SessionAssistant>.Instance.CanISolveGravity())
            {
                yield return 0;
            }

            MonoSingleton<SessionAssistant>.Instance.Matching(1);

            var pos = data.GetPosition();
            var scale = data.GetScale();
            
            ShowMask(data.maskProperties, pos, 0f, 1f, 2.0f * scale, scale);
            ShowPopup(data.popupShownPositions[0], data.popupHidePositions, data.popupTextKey);
            ShowAdditionalItems();

            // Undoes the Matching(1) call above once the popup closes.
            UnityAction onClick = () => MonoSingleton<SessionAssistant>.Instance.Matching(-1);

            FUEController.fueInProgress.popup.onClose = onClick;
		}
	}
}
