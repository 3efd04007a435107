/*
 * The manager of the main match-3 levels: the level the player is on is kept in the progress saves
 * and goes past each level completed (the level's coins and its star are added, and the achievement of the
 * level reached is reported); a lost level costs a heart
 * and a quit one goes back to the garden. Starting the level puts its number on the level's root and
 * loads the level's scene.
 */
using System;
using Assets.Scripts.Core;
using Match3Engine;
using TMPro;
using UI.Window;
using UnityEngine;

public class DefaultMatch3Manager : ScriptableObject, IMatch3Manager
{
	public Match3Type Type = Match3Type.Default;

	private static ProgressData Progress
	{
		get { return MonoSingleton<StorageController>.Instance.Progress; }
	}

	public void AddMatch3Level()
	{
		Progress.Match3Level++;
		MonoSingleton<StorageController>.Instance.SaveAll();
	}

	public virtual AdditionalMatch3Data GetMatch3Data(Match3Type type, string promoType)
	{
		return new AdditionalMatch3Data { type = type, promoType = promoType, level = GetMatch3Level() };
	}

	public int GetMatch3Level()
	{
		return Progress.Match3Level;
	}

	public string GetLevelPath(int levelNum, string abGroup = null)
	{
		return "Match3Module/Levels/" + Type + "/st" + levelNum.ToString("000");
	}

	public bool IsMatch3LevelWasStarted()
	{
		return Progress.Match3LevelStarted;
	}

	public void Match3LevelStarted(bool started)
	{
		Progress.Match3LevelStarted = started;
	}

	public void QuitMatch3Level()
	{
		Match3LevelStarted(false);
		LevelLoadController.DisableEvent();
		MonoSingleton<GameController>.Instance.QuitMatch3Level();
	}

	public void CompleteMatch3Level(LevelFinishData data)
	{
		Match3LevelStarted(false);
		Progress.Stars += data.addKeys;
		if (data.coins > 0)
		{
			MonoSingleton<GameController>.Instance.AddCoins(data.coins, true);
		}
		// A level played again from the past, or one of another type (a tutorial's, an event's), moves the player on no further.
		if (LevelLoadController.Match3Type == Type && data.levelNum >= GetMatch3Level())
		{
			Progress.Match3Level = data.levelNum;
			AddMatch3Level();
			SocialServices.OnMainLevelCompleted();
		}
		else
		{
			MonoSingleton<StorageController>.Instance.SaveAll();
		}
	}

	public void LoseMatch3Level(string type = "")
	{
		Match3LevelStarted(false);
		MonoSingleton<GameController>.Instance.LoseMatch3Level(type);
	}

	public void InitKey(GameObject key)
	{
		if (key != null)
		{
			key.SetActive(LevelLoadController.Instance.SequenceMode != LevelSequenceMod.InfinityMode);
		}
	}

	public void InitCurrency(float duration, SpaunSettings spaunSettings)
	{
		if (spaunSettings != null && spaunSettings.CurrentGO != null)
		{
			spaunSettings.CurrentGO.SetActive(true);
		}
	}

	public void LoadCurrentBG(Sprite currentSprite, GameObject back)
	{
		if (back == null)
		{
			return;
		}
		UnityEngine.UI.Image image = back.GetComponent<UnityEngine.UI.Image>();
		if (image != null && currentSprite != null)
		{
			image.sprite = currentSprite;
		}
	}

	public void InitView(GameObject infinityIcon, TMP_Text levelNum, int data)
	{
		if (infinityIcon != null)
		{
			infinityIcon.SetActive(false);
		}
		if (levelNum != null)
		{
			levelNum.text = data.ToString();
		}
	}

	public void ShowStartWindow(bool immediately = false, Action<PopupCallbackParameters> onClose = null)
	{
		LoadCurrentLevel();
		if (onClose != null)
		{
			onClose(new PopupCallbackParameters { CallbackType = PopupCallbackType.Accepted });
		}
	}

	public void LoadCurrentLevel()
	{
		// An event's level, readied by its dialog, is played as readied; its type goes at the level's end (QuitMatch3Level).
		if (LevelLoadController.Match3Type != Match3Type.Event)
		{
			LevelLoadController.Match3Type = Type;
			LevelLoadController.CurrentLevel = Math.Max(1, GetMatch3Level());
		}
		Match3LevelStarted(true);
		MonoSingleton<SceneLoader>.Instance.TryStartMatch3();
	}

	public void FinishInitLevel()
	{
		QuitMatch3Level();
	}

	public ProductMovementSource GetLevelProductMovementSource()
	{
		return new ProductMovementSource
		{
			action = ProductAction.Received,
			triggerId = "match3_level",
			triggerSourceId = GetMatch3Level().ToString()
		};
	}
}
