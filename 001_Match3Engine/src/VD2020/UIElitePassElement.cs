/*
 * Shows a single icon whose sprite callers replace through SetIcon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VD2020
{
    public class UIElitePassElement: MonoBehaviour
    {
        [SerializeField] private Image _iconImg;
        
        public void SetIcon(Sprite sp)
        {
            _iconImg.sprite = sp;
        }
    }
}
