/*
 * Runs the ambient passers of the current scene. Initialize loads the scene's passer database.
 * SpamCharacters resets all bookkeeping and, when the pass system is on, calls
 * SpawnCharactersWithDelay, which builds a spawn point pool per zone and schedules every passer
 * after the database delay. SpawnCharacterWithDelay then waits one of the passer's own delays.
 * SpawnCharacter picks a point, the PassersSpawner spaces the spawns apart, and Spawn creates the
 * character. When a passer leaves, OnRemoveOutsideCharacter reschedules it, or restarts the whole
 * cycle if no passers are out and nothing is pending. While _questIsRunning is set, every step
 * returns early.
 */
using System;
using System.Collections.Generic;
using CharacterSystem;
using Passers;
using UnityEngine;

public class PassersController : MonoSingleton<PassersController>
{
	protected override void Init()
	{
		base.Init();
		// PassersSpawner compares these values with Time.time, so spawns are held about 2 to 4
		// seconds apart.
		this._passersSpawner = new PassersSpawner(2, 4);
	}

	public void Initialize()
	{
		AssetBundleScriptableObject passerDatabase = GameManager.SceneModule.CurrentSettings.passerDatabase;
		// The database is only reloaded when the asset has a name; otherwise the previous one is
		// kept.
		if (!string.IsNullOrEmpty(passerDatabase.name))
		{
			this._passersDataBase = (passerDatabase.GetSource() as PassersDataBase);
		}
		if (this._passersDataBase != null)
		{
			this._questIsRunning = false;
			this.SpamCharacters();
		}
	}

	private void SpamCharacters()
	{
		this._questIsRunning = false;
		this._outsideCharacters.Clear();
		this._spawnPoints.Clear();
		this._unavailablePoints.Clear();
		// Counts delayed spawn calls that have not run yet.
		this._invokeSpamChars = 0;
		this._questIsRunning = false;
		if (ResourceManager.GetGameSettings().activatePassSystem && this._passersDataBase != null)
		{
			this.SpawnCharactersWithDelay();
		}
	}

	public void OnRemoveOutsideCharacter(BaseCharacter character)
	{
		// Gives the leaving character's recorded point back to the pool of the zone the character
		// is in now, adding it only if it is not already there.
		if (this._spawnPoints.ContainsKey(character.MovementController.Zone) && this._unavailablePoints.ContainsKey(character.characterName))
		{
			if (!this._spawnPoints[character.MovementController.Zone].Contains(this._unavailablePoints[character.characterName]))
			{
				this._spawnPoints[character.MovementController.Zone].Add(this._unavailablePoints[character.characterName]);
			}
			this._unavailablePoints.Remove(character.characterName);
		}
		if (this._outsideCharacters.ContainsKey(character.characterName))
		{
			this._outsideCharacters.Remove(character.characterName);
		}
		if (!this._questIsRunning)
		{
			// If no passers are out and no spawns are pending, everything is rebuilt; otherwise
			// only this passer is rescheduled.
			if (this._outsideCharacters.Count < 1 && this._invokeSpamChars == 0)
			{
				this.SpamCharacters();
			}
			else
			{
				this.SpawnCharacterWithDelay(character.characterName);
			}
		}
	}

	private void SpawnCharacter(PassersData data)
	{
		// Decremented before any early return, so that aborted attempts still count as finished.
		this._invokeSpamChars--;
		if (this._spawnPoints == null || data == null || !this._spawnPoints.ContainsKey(data.zoneOfPoints) || this._questIsRunning || this._spawnPoints[data.zoneOfPoints].Count == 0)
		{
			return;
		}
		List<string> list = new List<string>();
		// Keeps the pool points that this passer lists. For a pool [A,B,C] and a passer listing B,
		// C and D, the candidates are [B,C].
		for (int i = 0; i < this._spawnPoints[data.zoneOfPoints].Count; i++)
		{
			string key = this._spawnPoints[data.zoneOfPoints][i];
			for (int j = 0; j < data.spawnCollection.Collection.Count; j++)
			{
				if (data.spawnCollection.Collection[j].name.Equals(key))
				{
					list.Add(key);
				}
			}
		}
		if (list.Count > 0)
		{
			// A uniform pick; the spawn point weights are not used here.
			int index = UnityEngine.Random.Range(0, list.Count);
			string text = list[index];
			// The spawner may run this now or later, which is why Spawn checks everything again.
			this._passersSpawner.Spawn(delegate
			{
				this.Spawn(data, text);
			});
		}
	}

	private void Spawn(PassersData data, string spawnPointId)
	{
		if (this._spawnPoints == null || data == null || this._questIsRunning || !this._spawnPoints.ContainsKey(data.zoneOfPoints) || this._spawnPoints[data.zoneOfPoints].Count == 0 || !this._spawnPoints[data.zoneOfPoints].Contains(spawnPointId))
		{
			return;
		}
		Vector3 namedPoint = MonoSingleton<GameController>.Instance.WayPoints.WaypointSystem.GetNamedPoint(data.zoneOfPoints, spawnPointId);
		// Only one character of each name may be in the scene.
		if (MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(data.characterName) != null)
		{
			return;
		}
		BaseCharacter baseCharacter = MonoSingleton<GameController>.Instance.Characters.CreateCharacterInScene(data.characterName, namedPoint, Vector3.zero, null);
		if (baseCharacter == null)
		{
			return;
		}
		// Records the point under the character's name, but only if neither the name nor the point
		// is already recorded, and takes the point out of the zone's pool while it is in use.
		if (!this._unavailablePoints.ContainsKey(data.characterName) && !this._unavailablePoints.ContainsValue(spawnPointId))
		{
			this._unavailablePoints.Add(data.characterName, spawnPointId);
			this._spawnPoints[data.zoneOfPoints].Remove(spawnPointId);
		}
		// Marks the character as a passer and gives its AI the data to choose idle actions from.
		if (baseCharacter.CharacterAI != null)
		{
			baseCharacter.CharacterAI.isOutsideCharacter = true;
			baseCharacter.CharacterAI.PasserData = data;
		}
		this.SetSpecificSettings(baseCharacter);
		if (baseCharacter.CharacterAI != null)
		{
			MonoSingleton<GameController>.Instance.Characters.EnableCharacterAI(baseCharacter, true);
		}
		if (!this._outsideCharacters.ContainsKey(baseCharacter.characterName))
		{
			this._outsideCharacters.Add(baseCharacter.characterName, baseCharacter);
		}
	}

	private void SpawnCharacterWithDelay(string characterName)
	{
		PassersData data = this._passersDataBase.data.Collection.Find((PassersData x) => x.characterName == characterName);
		// A passer that is already out is not scheduled a second time.
		if (!this._outsideCharacters.ContainsKey(characterName))
		{
			this._invokeSpamChars++;
			InvokeHelper.Invoke(delegate
			{
				this.SpawnCharacter(data);
			}, data.delays[UnityEngine.Random.Range(0, data.delays.Count)].GetRandom(), false);
		}
	}

	private void SpawnCharactersWithDelay()
	{
		int count = this._passersDataBase.data.Collection.Count;
		for (int i = 0; i < count; i++)
		{
			string zoneOfPoints = this._passersDataBase.data.Collection[i].zoneOfPoints;
			// Each zone's pool is the union of all its passers' spawn names, with no duplicates.
			// Passers listing [A,B] and [B,C] give the pool [A,B,C].
			if (!this._spawnPoints.ContainsKey(zoneOfPoints))
			{
				this._spawnPoints.Add(zoneOfPoints, new List<string>());
			}
			List<PassersData.SpawnData> collection = this._passersDataBase.data.Collection[i].spawnCollection.Collection;
			for (int j = 0; j < collection.Count; j++)
			{
				bool flag = true;
				for (int k = 0; k < this._spawnPoints[zoneOfPoints].Count; k++)
				{
					if (this._spawnPoints[zoneOfPoints][k].Equals(collection[j].name))
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					this._spawnPoints[zoneOfPoints].Add(collection[j].name);
				}
			}
		}
		for (int l = 0; l < count; l++)
		{
			// Copies the loop index into a fresh local, because a closure over the for variable
			// would see its final value.
			int index = 0;
			index = l;
			this._invokeSpamChars++;
			InvokeHelper.Invoke(delegate
			{
				this._invokeSpamChars--;
				this.SpawnCharacterWithDelay(this._passersDataBase.data.Collection[index].characterName);
			}, this._passersDataBase.delay.GetRandom(), false);
		}
	}

	private void SetSpecificSettings(BaseCharacter character)
	{
		// Matches on the GameObject name. Writing through .material gives this renderer its own
		// material instance, so each car keeps its own colour.
		if (character.name == "BeetleCar")
		{
			List<Color> list = new List<Color>();
			list.Add(Color.cyan);
			list.Add(Color.green);
			list.Add(Color.yellow);
			list.Add(Color.white);
			list.Add(Color.magenta);
			character.GetComponentInChildren<MeshRenderer>().material.color = list[UnityEngine.Random.Range(0, list.Count)];
		}
	}

	public void PauseSystem(bool status)
	{
		this._questIsRunning = status;
		// Clearing the pause restarts the cycle only when no passers are out and none are pending;
		// otherwise the next removal reschedules them.
		if (!this._questIsRunning && this._outsideCharacters.Count < 1 && this._invokeSpamChars == 0)
		{
			this.SpamCharacters();
		}
	}

	private Passers.PassersDataBase _passersDataBase;

	/// <summary>
	/// Passers now in the scene, keyed by character name.
	/// </summary>
	private Dictionary<string, BaseCharacter> _outsideCharacters = new Dictionary<string, BaseCharacter>();

	private Dictionary<string, List<string>> _spawnPoints = new Dictionary<string, List<string>>();

	/// <summary>
	/// Character name to the spawn point that character was placed at.
	/// </summary>
	private Dictionary<string, string> _unavailablePoints = new Dictionary<string, string>();

	private int _invokeSpamChars;

	private bool _questIsRunning;

	private ISpawner _passersSpawner;
}
