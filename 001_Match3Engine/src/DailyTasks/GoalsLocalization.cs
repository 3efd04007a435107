/*
 * One entry of DailyTasksLocalizationGetter: the key of a daily tasks goal's text.
 */
using System;

namespace DailyTasks
{
	[Serializable]
	public class GoalsLocalization
	{
		public DailyTasksGoals goal;

		public string key;
	}
}
