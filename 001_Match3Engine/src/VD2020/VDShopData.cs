/*
 * Inspector-editable asset holding the VD shop's element array, created from the
 * SpecialEvent/VD2020 menu.
 */
using UnityEngine;

namespace VD2020
{
    [CreateAssetMenu(fileName = "VDShopData", menuName = "SpecialEvent/VD2020/VDShopData")]
    public class VDShopData : ScriptableObject
    {
        public VDShopElement[] data;
    }
}
