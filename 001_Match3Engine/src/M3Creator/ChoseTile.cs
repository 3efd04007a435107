/*
 * Makes a button carrying a BaseTile act as a tile picker: clicking hands that tile to the creator
 * controller, then closes the selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{

    public class ChoseTile : MonoBehaviour
    {
        private BaseTile _bTile; 

        private void Start()
        {
            _bTile = GetComponent<BaseTile>();
            // Without a BaseTile, the click listener is never attached.
            if (_bTile)
            {
                GetComponent<Button>().onClick.AddListener(OnChose);
            }
        }

        public void OnChose()
        {
            M3CreatorController.Instance.TryAddTileToCell(_bTile);
            M3CreatorController.Instance.CloseSelectionPanel();
        }
    }
}
