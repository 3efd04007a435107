using Assets.Scripts.Cutscene;
using BestHTTP.SimpleJSON;
using ChestModel;
using Client.ModelData;
using Client.SavingData;
using GameHelpers;
using GameServices;
using Model;
using UnityEngine;

public abstract class AchievementNode : Node, IAchievement
{
	[SerializeField]
	private string _googlePlayId;

	[SerializeField]
	private string _gameCenterId;

	public string GooglePlayId => _googlePlayId;

	public string GameCenterId => _gameCenterId;

	public virtual bool IsAutoComplete() => false;
}
