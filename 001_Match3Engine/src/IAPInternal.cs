using Assets.Scripts.Core;
using UnityEngine;

// ReSharper disable once CheckNamespace

/// <summary>
/// Id generation for IAP
/// </summary>
public class IAPInternal
{
	private const string HISTORY_KEY_PREFIX = "txn.";

	/// <summary>
	/// Generate IAP ID.
	/// </summary>
	public string GenerateInternalId( string productKey )
	{
		string internalId = string.Format( "{0}.{1}.{2}.{3}", GetStoreId(), productKey, GameServer.Instance.GetActualId, DateTimeUtils.GetCurrentTimeInMs() );
		PlayerPrefs.SetString( HISTORY_KEY_PREFIX + productKey, internalId );
		PlayerPrefs.Save();
		
		return internalId;
	}

	/// <summary>
	/// Retrieve cached internal ID from playerPrefs
	/// </summary>
	public string GetInternalId( string productKey )
	{
		string historyKey = HISTORY_KEY_PREFIX + productKey;
		string internalId = PlayerPrefs.GetString( historyKey );
		if( string.IsNullOrEmpty( internalId ) )
		{
			internalId = GenerateInternalId( productKey );
		}

		return internalId;
	}

	/// <summary>
	/// Returns the store id
	/// </summary>
	private string GetStoreId()
	{
		return "gp";
	}
}
