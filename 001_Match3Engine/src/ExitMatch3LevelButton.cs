/*
 * Button handler that tells the GameController singleton to quit the current match-3 level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitMatch3LevelButton : MonoBehaviour
{
	public void ExitLevel()
	{
		MonoSingleton<GameController>.Instance.QuitMatch3Level();
	}
}
