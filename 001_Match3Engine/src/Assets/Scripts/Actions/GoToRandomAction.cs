/*
 * Quest action that gives the quest a new GoToRandomServiceAction carrying its settings, instead
 * of returning itself. Each time that service action starts, it picks one waypoint id at random,
 * sets the target to that point and then runs the normal GoToAction walk.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class GoToRandomAction : ScActionBase
	{
		public string characterName = "Alice";
		public int directionToLookAfter;

		public List<string> points = new List<string>();
		public float speed = 2f;

		public override ScActionBase GetAction(Quests.Quest ParentQuest)
		{
			var go = ScriptableObject.CreateInstance<GoToRandomServiceAction>();
			go.characterName = characterName;
			go.directionToLookAfter = directionToLookAfter;
			go.target = Vector3.zero;
			// The list is shared by reference with the service instance, not copied.
			go.points = points;
			go.speed = speed;
			go.DoNotWaitForFinish = DoNotWaitForFinish;
			
			go.ParentQuest = ParentQuest;

			return go;
		}
	}
}

public class GoToRandomServiceAction : Assets.Scripts.Actions.GoToAction
{
    public List<string> points = new List<string>();

    public override void Start()
    {
	    if (points.Count > 0)
	    {
		    // Random.Range with int arguments excludes the upper bound, so with three points the
		    // index is 0, 1 or 2.
		    string pointId = points[Random.Range(0, points.Count)];

		    if (!string.IsNullOrEmpty(pointId))
		    {
			    var point = GameController.Instance.WayPoints.WaypointSystem.GetPointById(pointId);
			    if (point != null)
			    {
				    target = point.Position;
			    }
		    }
	    }

	    base.Start();
    }
}
