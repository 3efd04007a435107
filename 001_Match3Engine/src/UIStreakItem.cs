/*
 * Component with empty Start and Update methods and no fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStreakItem : MonoBehaviour
{
	#region Unity methods
	void Start () {
		
	}
	
	void Update () {
		
	}
	#endregion
}
