/*
 * One of the daily tasks (DailyTasksPart): what to collect and how many.
 */
using System;

namespace DailyTasks
{
	[Serializable]
	public class DailyTaskGoalData
	{
		public DailyTasksGoals goal;

		public int count;
	}
}
