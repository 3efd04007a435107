/*
 * One tab of the tournaments' leaderboard (day, week, month): the backgrounds of its button, its panel
 * (optional) and its timer, shown while the tab is the current one.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class UIChangeElement
{
	public Image topButBg;

	public Image mainBG;

	public Image timerBg;
}
