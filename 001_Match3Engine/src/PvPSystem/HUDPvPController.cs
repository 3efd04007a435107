/*
 * The HUD of a PvP battle's level: the level's HUD with the turn's bar (the share of the move's time
 * left), whose turn it is (the player's or the opponent's mark) and the booster button with its count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PvPSystem
{
    public class HUDPvPController : HUDController
    {
        public Button boosterActivateButton;

        public Text boosterCountText;

        public Image turnTimeBar;

        public GameObject playerTurnMark;

        public GameObject opponentTurnMark;

        public void SetTurnTime(float share)
        {
            turnTimeBar.fillAmount = share;
        }

        public void SetTurnOwner(bool playerTurn, bool animated)
        {
            playerTurnMark.SetActive(playerTurn);
            opponentTurnMark.SetActive(!playerTurn);
        }
    }
}
