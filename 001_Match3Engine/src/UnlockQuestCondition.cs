/*
 * Unlock condition met when the MagicBox shop element named by elementId exists and is not Locked.
 */
using UnityEngine;

public class UnlockQuestCondition : UnlockConditionBase
{
    string _elementId;

    public override bool IsFullfilled()
    {
        // Unmet until a GameController exists; an unknown element id logs an error and is also
        // unmet.
        if (!GameController.HasInstance)
        {
            return false;
        }

        ShopElement shopElement = GameController.Instance.MagicBox.GetShopElementById(_elementId);

        if (shopElement == null)
        {
            Debug.LogError("Cannot find " + _elementId);

            return false;
        }
        return !shopElement.Locked;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            _elementId = subtree.GetAttribute("elementId");
            return true;
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

        return false;
    }
}
