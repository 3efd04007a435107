/*
 * A special event's own assets, each under an id (AssetDataBasePart): the event's custom data names
 * them by id, and its reader takes them from here (GetAssetById; null for an id it does not hold).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetDatabaseScriptableObject : ScriptableObject
{
	[Serializable]
	public class AssetEntry
	{
		public string id;

		public UnityEngine.Object asset;
	}

	[SerializeField]
	private List<AssetEntry> _assets = new List<AssetEntry>();

	public UnityEngine.Object GetAssetById(string id)
	{
		AssetEntry entry = _assets.Find(x => x.id == id);
		return entry != null ? entry.asset : null;
	}
}
