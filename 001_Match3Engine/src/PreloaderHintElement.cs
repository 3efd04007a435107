/*
 * Shows or hides a score object and moves this element to match: hidden uses `position`, shown
 * uses the local position captured on first Init. On enable, visibility follows GameController's
 * tournament readiness unless a manual call has taken over.
 */
using UnityEngine;

public class PreloaderHintElement : MonoBehaviour
{
	public GameObject ScoreObj;

	public Vector3 position;

	private Vector3? defPosition;

	private bool scoreSetEnabledManually;

	private void Awake()
	{
		if (scoreSetEnabledManually)
		{
			return;
		}
		Init();
	}

	private void Init()
	{
		if (!defPosition.HasValue)
		{
			defPosition = base.transform.localPosition;
		}
	}

	private void OnEnable()
	{
		if (!scoreSetEnabledManually)
		{
			// True when no GameController exists yet, or when the user is ready for tournaments.
			bool isEnabled = !(MonoSingleton<GameController>.HasInstance && !MonoSingleton<GameController>.Instance.IsUserReadyForTournaments());
			SetScoreEnabled(isEnabled);
		}
	}

	public void SetScoreEnabledManual(bool isEnabled)
	{
		scoreSetEnabledManually = true;
		// Awake skips Init once the manual flag is set, so the default position is captured here
		// before it is used.
		Init();
		SetScoreEnabled(isEnabled);
	}

	public void SetScoreEnabled(bool isEnabled)
	{
		// Unity's overloaded null check also treats a destroyed object as null. In that case
		// neither visibility nor position changes.
		if (!(null == ScoreObj))
		{
			ScoreObj.SetActive(isEnabled);
			base.transform.localPosition = ((!isEnabled) ? position : defPosition.Value);
		}
	}
}
