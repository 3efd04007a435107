/*
 * Base of the windows shown before a match-3 level is played or replayed: the booster panel the
 * player picks boosters in, the mark of a hard level and the infinity mark of the endless mode.
 */
using UnityEngine;

public class UIPreLevelWindow : UIBaseWindow
{
	[SerializeField]
	protected UIBuyBoostersPanel _buyBoostersPanel;

	[SerializeField]
	protected GameObject _complexityStarElement;

	[SerializeField]
	protected GameObject _infinityIcon;
}
