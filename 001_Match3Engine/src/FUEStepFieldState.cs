/*
 * Serialized asset holding one tutorial step's board layout: grid slot positions, mask and popup
 * prefabs, popup text, and shown and hidden popup positions for two placements.
 */
using System;
using UnityEngine;


public class FUEStepFieldState : ScriptableObject
{	
	[Serializable]
	public struct Pos
	{
		public int x;
		public int y;
	}
	public Pos[] availSlotsPos;     
	public Pos centerSlotPos;
	public Pos nearSlotPos;
	public GameObject maskPrefab;
	public GameObject popupPrefab;
	public GameObject[] prefabs;
	public string popupText;         
	public Vector2 popupShownPos;    
	public Vector2 popupHidePos;     
	public Vector2 popupShownPos2;   
	public Vector2 popupHidePos2;    
	public GameObject[] popupItems;   
}
