/*
 * Base class for achievement entries kept as cutscene-graph nodes, holding the Google Play and
 * Game Center ids each platform reports the achievement under.
 */
using Assets.Scripts.Cutscene;
using BestHTTP.SimpleJSON;
using UnityEngine;

public abstract class AchievementNode : Assets.Scripts.Cutscene.Node, IAchievement
{
	[SerializeField]
	private string _googlePlayId;

	[SerializeField]
	private string _gameCenterId;

	public string GooglePlayId => _googlePlayId;

	public string GameCenterId => _gameCenterId;

	/// <summary>
	/// Subclasses override this to judge completion from current game state; the base never
	/// auto-completes.
	/// </summary>
	public virtual bool IsAutoComplete() => false;
}
