/*
 * Scene component exposing a read-only string id set in the inspector.
 */
using UnityEngine;

public class WaypointSearchGroup : MonoBehaviour
{
	[SerializeField]
	private string _id;

	public string Id
	{
		get
		{
			return this._id;
		}
	}
}
