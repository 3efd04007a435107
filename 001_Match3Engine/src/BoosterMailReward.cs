/*
 * Describes a mail reward that grants a booster. It is filled from an XML subtree, shown in the UI
 * by its booster type and amount, and turned into a standard BoosterReward. ReadXml has to run
 * first, since Amount and Type keep their defaults until it sets them.
 */
using System;

using UnityEngine;
using System.Xml;

public class BoosterMailReward : MailRewardBase
{
    public int Amount { get; private set; }

    public BoosterType Type { get; private set; }

    public override string GetUIPrefabName() => Type.ToString();

    /// <summary>
    /// An amount of 0 or 1 shows no text, so a single booster is shown by its prefab alone. An
    /// amount of 3 shows "3".
    /// </summary>
    public override string GetUIText() => Amount <= 1 ? string.Empty : Amount.ToString();

    public override BaseReward ConvertToStandartReward()
    {
        // Each listed BoosterType maps to the RewardType of the same name. Any other value throws
        // ArgumentException.
        switch (Type)
        {
            case BoosterType.Broom:
                return new BoosterReward(BoosterType.Broom, RewardType.BoosterBroom, Amount);
            case BoosterType.DoubleIcecream:
                return new BoosterReward(BoosterType.DoubleIcecream, RewardType.BoosterDoubleIcecream, Amount);
            case BoosterType.MixAndDouble:
                return new BoosterReward(BoosterType.MixAndDouble, RewardType.BoosterMixAndDouble, Amount);
            case BoosterType.TripleAndDouble:
                return new BoosterReward(BoosterType.TripleAndDouble, RewardType.BoosterTripleAndDouble, Amount);
            case BoosterType.Swap:
                return new BoosterReward(BoosterType.Swap, RewardType.BoosterSwap, Amount);
            case BoosterType.IcecreamBox:
                return new BoosterReward(BoosterType.IcecreamBox, RewardType.BoosterIcecreamBox, Amount);
            case BoosterType.Deprecated:
                return new BoosterReward(BoosterType.Deprecated, RewardType.BoosterDeprecated, Amount);
            default:
                throw new System.ArgumentException("Wrong booster type!");
        }
    }

    /// <summary>
    /// Walks each element in the subtree and takes the node that follows it as the element's text.
    /// Unknown element names are logged and skipped. Returns true once the subtree is read, and
    /// false after logging if any read or conversion throws. A field set before the throw keeps its
    /// value.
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
                // Moves onto the element's content, so Value below is the text inside the element
                // rather than its name.
                subtree.Read();
                value = subtree.Value;
                switch (name)
                {
                    case "amount":
                        Amount = Convert.ToInt32(value);
                        break;
                    case "type":
                        // Enum.Parse throws on a name that BoosterType does not define, and the
                        // catch turns that into a false result.
                        Type = (BoosterType)Enum.Parse(typeof(BoosterType), value);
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
            // Logs the last element name and value read, which points at the field that failed.
            Debug.LogErrorFormat("{0} {1}", name, value);
        }
        return false;
    }
}
