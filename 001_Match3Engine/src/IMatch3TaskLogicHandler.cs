/*
 * A listener (through EventManager) of the match-3 level's tasks: when the level's result window
 * closes it finishes its part of the level (a sequence waited on before the level is left), and it
 * resets its progress when the level is tried again.
 */
using System.Collections;

public interface IMatch3TaskLogicHandler : IEventHandler
{
	IEnumerator FinishLevel();

	void ResetProgress();
}
