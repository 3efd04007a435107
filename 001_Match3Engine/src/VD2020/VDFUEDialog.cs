/*
 * Guides the player through the event dialog in stages, each pointing a highlight mask and a
 * circle mask at one control of the open VDDialog. Stage 0 caches that dialog, so it must run
 * before stages 1 to 3, which read its rectangles. Stage 2 is skipped when the battle pass is
 * already bought, moving straight to stage 3. Stage 3 highlights the first opened default reward
 * and stores its claim action, which OnClickClaimButton runs before closing the guide window.
 */
using UnityEngine;

namespace VD2020 {
	public class VDFUEDialog : UIRichFUEObject {
		public FUERectangleMask HeartsCountPanel;
		public FUERectangleMask BattlePassButton;
		public FUERectangleMask OpenedReward;

        /// <summary>
        /// Set only in stage 3; holds the highlighted element's GetDefaultReward.
        /// </summary>
        private System.Action _onClickClaimButton;

		private VDDialog _vDDialog;

        public override void SwitchStage(int stageIndex) {
			base.SwitchStage(stageIndex);
            switch (stageIndex) {
                case 0:
                    _vDDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<VDDialog>("VDDialog");
                    break;
                case 1:

                    RectTransform coinsPanelRectTransform = _vDDialog.GetCoinsPanelRectTransform();

                    // The circle mask copies the coins panel's size and anchored position so the
                    // cut-out matches the panel.
                    HeartsCountPanel.rectangleRect = coinsPanelRectTransform;
                    (stages[stageIndex].circleMask as RectTransform).sizeDelta = coinsPanelRectTransform.sizeDelta;
                    (stages[stageIndex].circleMask as RectTransform).anchoredPosition = coinsPanelRectTransform.anchoredPosition;
                    break;
                case 2:

                    if (_vDDialog.IsBattlePassPurchased()) {
                        // The nested call also runs base.SwitchStage(3), so the guide moves to
                        // stage 3 instead of pointing at a button the player no longer needs.
                        SwitchStage(3);
                    } else {
                        RectTransform battlePassButtonRect = _vDDialog.GetBattlePassPanelRectTransform();
                        BattlePassButton.rectangleRect = battlePassButtonRect;
                        (stages[stageIndex].circleMask as RectTransform).sizeDelta = battlePassButtonRect.sizeDelta;
                        (stages[stageIndex].circleMask as RectTransform).anchoredPosition = battlePassButtonRect.anchoredPosition;
                    }
                    break;
                case 3: {
                        UIVDShopElement openedReward = _vDDialog.GetFirstDefaultOpenedElement();
                        RectTransform openedRewardClaimRect = openedReward.GetDefaultClaimButtonRect();
                        OpenedReward.rectangleRect = openedRewardClaimRect;
                        (stages[stageIndex].circleMask as RectTransform).sizeDelta = openedRewardClaimRect.sizeDelta;
                        (stages[stageIndex].circleMask as RectTransform).position = openedRewardClaimRect.position;
                        _onClickClaimButton = openedReward.GetDefaultReward;
                        break;
                    }

            }
		}

        /// <summary>
        /// Claims the reward only if stage 3 set the callback, then always closes the guide window.
        /// </summary>
        public void OnClickClaimButton() {
            if (_onClickClaimButton != null) {
                _onClickClaimButton();
            }

            _fueWindow.CloseWindow();
        }
    }
}
