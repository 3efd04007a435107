/*
 * Shared string constants: the asset-menu path prefix used by the reference assets, and a
 * component context-menu path.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Dialog.ReferenceSO
{
    public class Constants
    {
        public const string CREATE_ASSET_MENU = "Scriptable Objects/References/";
        public const string WINDOW_CONTEXT = "CONTEXT/UIGameWindow/Create Direct References";
    }
}
