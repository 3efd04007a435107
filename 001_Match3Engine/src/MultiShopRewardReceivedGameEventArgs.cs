/*
 * Game event arguments that carry a single public string id.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Object = UnityEngine.Object;


public class MultiShopRewardReceivedGameEventArgs : GameEventArgs
{
    public string id;
}
