/*
 * ScriptableObject asset whose only data is one serialized Unity Object reference.
 */
using UnityEngine;

public class AssetReferenceSO : ScriptableObject {
	public Object asset;
}
