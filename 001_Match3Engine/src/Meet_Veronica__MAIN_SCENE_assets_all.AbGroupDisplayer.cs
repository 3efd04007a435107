/*
 * Test label that shows the level's AB group, plus the skill, level-start counter and DCS status
 * taken from save and level-load data. It appears only in QA cheat mode, or in cheat mode outside
 * the Production environment. Otherwise the text component is disabled and its text is never set.
 */
using System;
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.Core;
using M3Creator;
using TMPro;
using UnityEngine;

public class AbGroupDisplayer : MonoBehaviour
{
	public void Start()
	{
		bool flag = ResourceManager.GetGeneralSettings().QACheatMode || (ResourceManager.GetGeneralSettings().CheatMode && ResourceManager.GetGeneralSettings().environment != GeneralSettings.Environment.Production);
		if (flag)
		{
			string currentLevelAbGroup = GameManager.Match3Module.CurrentLevelAbGroup;
			this._textElement.text = string.Format("AB Group: {0} \r\n skill_{1}_{2}_{3}", new object[]
			{
				currentLevelAbGroup,
				MonoSingleton<StorageController>.Instance.SavesData.SkillBlock.Skill,
				MonoSingleton<StorageController>.Instance.SavesData.SkillBlock.LevelStartCounter,
				MonoSingleton<LevelLoadController>.Instance.GetDCSStatus()
			});
		}
		this._textElement.enabled = flag;
	}

	[SerializeField]
	private TMP_Text _textElement;
}
