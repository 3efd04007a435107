/*
 * Asset that describes one passer: its character name, the zone it walks in, its spawn delays, its
 * weight in the database, and weighted lists of idle actions and spawn point names. Whether the
 * passer may act is tied to an optional quest.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;
using Match3Engine;
using UnityEngine;

namespace Passers
{
	[CreateAssetMenu(fileName = "PasserData", menuName = "Scriptable Objects/Passers/PasserData")]
	public class PassersData : ScriptableObject, IWeightObject
	{
		public float Weight
		{
			get
			{
				return this.weight;
			}
		}

		public bool CanGetRandomAction()
		{
			// Needs both the quest condition and at least one idle action.
			return this.CheckCondition() && this.logicCollection.Collection.Count != 0;
		}

		public PassersData.IdleActionData GetRandomAction()
		{
			return this.logicCollection.GetRandomWeightedItem();
		}

		public PassersData.SpawnData GetRandomSpawnPosition()
		{
			return this.spawnCollection.GetRandomWeightedItem();
		}

		public PassersData.SpawnData GetRandomSpawnPosition(out int index)
		{
			return this.spawnCollection.GetRandomWeightedItem(out index);
		}

		public bool CheckCondition()
		{
			// Returns false when no QuestSystem exists. An empty quest id means there is no
			// requirement.
			return !(MonoSingleton<QuestSystem>.Instance == null) && (string.IsNullOrEmpty(this.completedQuestId) || MonoSingleton<QuestSystem>.Instance.IsQuestCompleted(this.completedQuestId));
		}

		public string characterName;

		/// <summary>
		/// Used by the controller both as the key of the spawn point pool and as the zone given to
		/// the waypoint lookup.
		/// </summary>
		public string zoneOfPoints;

		/// <summary>
		/// The controller picks one range from this list uniformly, then takes a random value
		/// inside that range.
		/// </summary>
		public List<MinMaxValue> delays;

		[SerializeField]
		private string completedQuestId;

		public float weight = 1f;

		public PassersData.LogicWeightedCollection logicCollection = new PassersData.LogicWeightedCollection();

		public PassersData.SpawnWeightedCollection spawnCollection = new PassersData.SpawnWeightedCollection();

		[Serializable]
		public struct IdleActionData : IWeightObject
		{
			public float Weight
			{
				get
				{
					return this.weight;
				}
			}

			public string name;

			public float weight;
		}

		[Serializable]
		public struct SpawnData : IWeightObject
		{
			public float Weight
			{
				get
				{
					return this.weight;
				}
			}

			/// <summary>
			/// Must match a named waypoint in the passer's zone.
			/// </summary>
			public string name;

			public float weight;
		}

		[Serializable]
		public class LogicWeightedCollection : WeightedCollection<PassersData.IdleActionData>
		{
		}

		[Serializable]
		public class SpawnWeightedCollection : WeightedCollection<PassersData.SpawnData>
		{
		}
	}
}
