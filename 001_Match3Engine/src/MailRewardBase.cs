/*
 * Abstract contract for mail rewards: UI prefab and text, XML parsing, and conversion to
 * BaseReward.
 */
using UnityEngine;
using System.Xml;

public abstract class MailRewardBase
{
    public abstract string GetUIPrefabName();

    public abstract string GetUIText();

    public abstract bool ReadXml(XmlReader subtree);

    public abstract BaseReward ConvertToStandartReward();
}
