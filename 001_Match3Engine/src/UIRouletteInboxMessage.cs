/*
 * Roulette inbox row that shows only the image object whose name equals the message's RouletteId
 * and hides the others.
 */
using UnityEngine;

public class UIRouletteInboxMessage : UIInboxMessage
{
    [SerializeField]
    GameObject[] _goImages;
    protected override void OnOriginSet()
    {
        base.OnOriginSet();
        var message = Origin as RouletteInboxMessage;
        if(message != null)
        {
            // If no name matches, every image is hidden.
            for (int i = 0; i < _goImages.Length; i++)
            {
                _goImages[i].SetActive(_goImages[i].name == message.RouletteId);
            }
        }
    }
}
