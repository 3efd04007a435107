/*
 * A serializable snapshot of a waypoint node used as a graph node. The constructor copies id,
 * name, position, group, type and the optional quest locker id from a WaypointNode. Neighbor ids
 * are serialized. The neighbor objects, lock state and active flag are runtime-only and must be
 * filled before GetNeighborsCount or GetNeighbor is called.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Quests;

[System.Serializable]
public class WaypointData : IWaypointNode, IPathPoint
{
    #region 中文注释
    //1、数据结构：字段
    #endregion
	#region Поля
	public string nodeName;
	public int ID;
	public Vector3 position;
	public List<int> neighbors_id;
	public string groupId;
	public WaypointType wpType;
	public string questLockerId;

	[System.NonSerialized]
	public bool locked;

	[System.NonSerialized]
	public List<WaypointData> neighbors;
	
	[System.NonSerialized]
	public bool isActive;
	#endregion

	public WaypointData(WaypointNode node)
	{
		ID = node.ID;
		nodeName = node.nodeName;
		position = node.position;
		groupId = node.GroupId;
		wpType = node.WaypointType;

		WaypointQuestLocker questLocker = node.GetComponent<WaypointQuestLocker>();
		if (questLocker != null)
		{
			questLockerId = questLocker.QuestId;
		}
	}
    #region 中文注释
    //1、数据结构：属性
    #endregion
    #region Свойства

    public Vector3 Position
	{
		get { return position; }
	}

	public WaypointType WaypointType
	{
		get { return wpType; }
	}
	#endregion
    #region 中文注释
    //1、数据结构：方法
    #endregion
    #region Методы

    public void UpdateLock()
	{
		// True only when a quest id is set and that quest reports completed. IsLocked returns the
		// value from the last call here.
		locked = !string.IsNullOrEmpty(questLockerId) && MonoSingleton<QuestSystem>.Instance.IsQuestCompleted(questLockerId);
	}

	public bool IsLocked()
	{
		return locked;
	}

	public string GetGroupId()
	{
		return groupId;
	}

	public int GetID()
	{
		return ID;
	}

	public int GetNeighborsCount()
	{
		return neighbors.Count;
	}

	public IWaypointNode GetNeighbor(int index)
	{
		return neighbors[index];
	}
	#endregion
}
