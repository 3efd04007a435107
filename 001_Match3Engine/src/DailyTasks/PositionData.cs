/*
 * Where a dialog's background stands (position) while the event eventId runs; of the running events
 * listed, the one of the highest priority wins (DailyTaskPrelevelDialog.UpdatePosition).
 */
using System;
using UnityEngine;

[Serializable]
public class PositionData
{
	public string eventId;

	public int priority;

	public Vector2 position;
}
