/*
 * Unlock condition met when the character named by petId exists and, if a petSkinId is given, has
 * that skin on.
 */
using CharacterSystem;

public class UnlockPetCondition : UnlockConditionBase
{
    private string _petId;
    private string _petSkinId;

    public override bool IsFullfilled()
    {
        // Before a GameController exists, the condition is unmet.
        if (!GameController.HasInstance)
        {
            return false;
        }
        BaseCharacter pet = GameController.Instance.Characters.GetCharacterByName(_petId);
        if (pet != null)
        {
            // An empty or missing petSkinId accepts the pet with any skin.
            if(!string.IsNullOrEmpty(_petSkinId))
            {
                return pet.GetCurrentCharacterSkin() == _petSkinId ? true : false;
            }

            return true;
        }
        return false;
    }

    public override bool ReadXml(System.Xml.XmlReader subtree)
    {
        try
        {
            _petId = subtree.GetAttribute("petId");
            _petSkinId = subtree.GetAttribute("petSkinId");

            return true;
        }
        catch (System.Exception exc)
        {
            UnityEngine.Debug.LogError(exc.Message);
        }

        return false;
    }
}
