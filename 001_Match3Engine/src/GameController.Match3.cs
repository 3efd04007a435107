/*
 * GameController's match-3 type getters: the managers of the match-3 types (the main levels' one
 * unless the game's settings give others) and the manager of the current type.
 */
using Match3Engine;
using UnityEngine;

public partial class GameController
{
	[SerializeField]
	private TypeManagerImpl _match3ManagerGetter;

	public ITypeManager Match3ManagerGetter
	{
		get
		{
			if (_match3ManagerGetter == null)
			{
				_match3ManagerGetter = ScriptableObject.CreateInstance<TypeManagerImpl>();
				_match3ManagerGetter.GetType.Add(new GetType { Type = Match3Type.Default, GetSO = ScriptableObject.CreateInstance<DefaultMatch3Manager>() });
			}
			return _match3ManagerGetter;
		}
	}

	public IMatch3Manager CurrentMatch3Getter
	{
		get { return Match3ManagerGetter.GetCurrentMatch3Type(); }
	}

	// The level to play next of that match-3 type (and promo type), from the type's manager.
	public AdditionalMatch3Data GetMatch3Data(Match3Type type, string promoType)
	{
		return Match3ManagerGetter.GetMatch3TypeByType(type).GetMatch3Data(type, promoType);
	}
}
