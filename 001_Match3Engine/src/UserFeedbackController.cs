/*
 * Decides whether to queue the level feedback dialog. It needs save data, checks the delay since
 * the last display, keeps the stored seed within the settings range, and asks the settings whether
 * the current level matches before queueing.
 */
using Assets.Scripts.Core;
using System.Runtime.CompilerServices;

public class UserFeedbackController : IGameUnit
{
	public bool TryDisplayLevelFeedbackWindow()
	{
		if (!StorageController.HasInstance || StorageController.Instance.SavesData == null)
		{
			//Debug: данные сохранений не получены
			return false;
		}

		var settings = ResourceManager.GetUserFeedbackSettings();
		var feedbackSaveBlock = StorageController.Instance.SavesData.UF;

		//Проверяем таймер
		if (DateTimeUtils.GetCurrentTime() < (feedbackSaveBlock.lastLevelFeedbackTime + settings.MinDelayInSeconds))
		{
			//Debug: слишком рано
			return false;
		}

		//Проверяем seed уровня
		feedbackSaveBlock.levelSeed = settings.GetRandomSeed(feedbackSaveBlock.levelSeed);

		// The seed assigned above stays in the save block even when this check rejects the level.
		var level = StorageController.Instance.Progress.Match3Level;
		if (!settings.ShouldDisplay(level, feedbackSaveBlock.levelSeed))
		{
			//Debug: уровень не подходит
			return false;
		}

		// The display time is written in the dialog's callback, not when the dialog is queued. The
		// level is passed as the dialog argument.
		ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(UIConstants.DIALOG_LEVEL_FEEDBACK,
			(res) =>
			{
				//Запоминаем время последнего показа
				feedbackSaveBlock.lastLevelFeedbackTime = DateTimeUtils.GetCurrentTime();
			},
			level);

		return true;
	}

	public void OnGameReset()
	{
	}

	public void OnGameStart()
	{
	}

	public void OnGameEvent(GameEventArgs args)
	{
	}
}
