/*
 * Shows a required score as text; Fill activates the full-heart object, and this class never hides
 * it again.
 */
using TMPro;
using UnityEngine;

namespace VD2020
{
    public class UIVDHeart : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI _neededScoreText;
        [SerializeField] GameObject _fullHeart;

        public void Init(int score)
        {
            _neededScoreText.text = score.ToString();
        }

        public void Fill()
        {
            _fullHeart.SetActive(true);
        }
    }
}
