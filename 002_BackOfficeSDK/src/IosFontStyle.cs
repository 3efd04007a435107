/*
 * Requires a Text component and keeps a static Font field with a constant size; GetIosFont returns
 * whatever that field holds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
   [RequireComponent(typeof(Text))]
   class IosFontStyle : MonoBehaviour
   {   
        private static Font _iosFont;
        const int FONT_SIZE = 36;

        private static Font GetIosFont()
        {
            if(_iosFont == null)
            {
            }
            
            return _iosFont;
        }
   }
}
