/*
 * The waypoint graph of one zone of the garden and the path search over it, set up at its first
 * use. Initialize takes the waypoints from its asset (scriptableVersion) or else from its child
 * nodes and links their neighbors; UpdateLockers refreshes which waypoints are locked. FindPath
 * runs A* from the task's start to its end through each of its transitional positions in turn and
 * hands the points found to the task's callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointPathfinder : MonoBehaviour, IWaypointPathfinder
{
	[SerializeField]
	private string _id;

	[SerializeField]
	private WaypointMethod _searchMethod = WaypointMethod.ClosestWaypoint;

	public WaypointPathfinderData scriptableVersion;

	private readonly List<WaypointData> _nodes = new List<WaypointData>();

	private readonly Dictionary<int, WaypointData> _nodesById = new Dictionary<int, WaypointData>();

	private AStar _aStar;

	public string Id
	{
		get { return _id; }
	}

	public void Initialize()
	{
		_nodes.Clear();
		_nodesById.Clear();
		if (scriptableVersion != null && scriptableVersion.waypoints.Count > 0)
		{
			_nodes.AddRange(scriptableVersion.waypoints);
		}
		else
		{
			WaypointPathfinderData data = ScriptableObject.CreateInstance<WaypointPathfinderData>();
			data.Fill(this);
			_nodes.AddRange(data.waypoints);
		}
		foreach (WaypointData node in _nodes)
		{
			_nodesById[node.ID] = node;
		}
		foreach (WaypointData node in _nodes)
		{
			node.neighbors = new List<WaypointData>();
			if (node.neighbors_id == null)
			{
				continue;
			}
			foreach (int neighborId in node.neighbors_id)
			{
				WaypointData neighbor;
				if (_nodesById.TryGetValue(neighborId, out neighbor))
				{
					node.neighbors.Add(neighbor);
				}
			}
			node.isActive = true;
		}
		UpdateLockers();
		_aStar = new AStar(this);
	}

	public void UpdateLockers()
	{
		foreach (WaypointData node in _nodes)
		{
			node.UpdateLock();
		}
	}

	public WaypointMethod GetSearchMethod()
	{
		return _searchMethod;
	}

	public IEnumerable<IWaypointNode> GetNodes()
	{
		foreach (WaypointData node in _nodes)
		{
			yield return node;
		}
	}

	public IWaypointNode GetById(int ID)
	{
		WaypointData node;
		return _nodesById.TryGetValue(ID, out node) ? node : null;
	}

	public IWaypointNode GetByName(string nodeName)
	{
		if (_aStar == null)
		{
			Initialize();
		}
		return _nodes.Find(x => x.nodeName == nodeName);
	}

	public void FindPath(PathFindingTask task)
	{
		if (_aStar == null)
		{
			Initialize();
		}
		List<IPathPoint> path = new List<IPathPoint>();
		Vector3 from = task.startPosition;
		List<Vector3> targets = new List<Vector3>();
		if (task.transitionalPositions != null)
		{
			targets.AddRange(task.transitionalPositions);
		}
		targets.Add(task.endPosition);
		foreach (Vector3 target in targets)
		{
			List<IPathPoint> part = _aStar.FindPath(from, target);
			if (part != null)
			{
				path.AddRange(part);
			}
			from = target;
		}
		if (task.storeRef != null)
		{
			task.storeRef(path);
		}
	}
}
