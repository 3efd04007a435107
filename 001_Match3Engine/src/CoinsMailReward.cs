/*
 * Describes a mail reward that grants coins. The count is read from a "coins" element in an XML
 * subtree, shown with the "coins" prefab and its number, and turned into a CoinsReward.
 */
using System;

using UnityEngine;
using System.Xml;

public class CoinsMailReward : MailRewardBase
{
    public int Coins { get; private set; }

    public override string GetUIPrefabName() => "coins";

    /// <summary>
    /// Unlike the booster reward, the count is always shown, including 0 and 1.
    /// </summary>
    public override string GetUIText() => Coins.ToString();

    public override BaseReward ConvertToStandartReward() => new CoinsReward(Coins);

    /// <summary>
    /// Uses the same element-then-text parsing as the booster reward. A subtree with no "coins"
    /// element leaves Coins at 0 and still returns true.
    /// </summary>
    public override bool ReadXml(XmlReader subtree)
    {
        var name  = string.Empty;
        var value = string.Empty;
        try
        {
            subtree.MoveToContent();
            while (subtree.Read())
            {
                if (subtree.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                name = subtree.Name;
                subtree.Read();
                value = subtree.Value;
                switch (name)
                {
                    case "coins":
                        Coins = Convert.ToInt32(value);
                        break;
                    default:
                        Debug.LogFormat("Unknown parameter: {0} : {1}", name, value);
                        break;
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            Debug.LogErrorFormat("{0} {1}", name, value);
        }
        return false;
    }
}
