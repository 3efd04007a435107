/*
 * Resolves localized display text for a character skin from the "Journal" table, using keys built
 * from the skin's Id, plus one shared key for the unavailable case.
 */
using UnityEngine;

public class CharacterSkin : BaseLockedObject
{

    public string LocalizedName
    {
        get
        {
            return Language.Get(string.Format("WardropeSkin.{0}.Name", Id), "Journal");
        }
    }

    public string UnavailableName
    {
        get
        {
            return Language.Get("WardropeSkin.Unavailable.Name", "Journal");
        }
    }

    public string LocalizedDescription
    {
        get
        {
            return Language.Get(string.Format("WardropeSkin.{0}.Desc", Id), "Journal");
        }
    }

}
