/*
 * One entry of DailyTasksGoalPrefabGetter: the prefab that shows a daily tasks goal.
 */
using System;
using UnityEngine;

namespace DailyTasks
{
	[Serializable]
	public class DailyTaskGoalPrefab
	{
		public DailyTasksGoals goal;

		public GameObject prefab;
	}
}
