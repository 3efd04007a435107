/*
 * Singleton that picks the current user account from a fixed priority list (Facebook, social
 * services, then device) and caches that account's id and token. The constructor makes the first
 * choice. Getters return the cached values, so UpdateUserAccount must be called again to pick up a
 * login or logout.
 */
using System;
using UnityEngine;

public class UserAccountController
{
	private static UserAccountController _instance;
	
	private string _currentId;
	private string _currentToken;
	private UserAccount _currentAccount;
	private UserAccount[] _accounts;

	public UserAccountController()
	{
		_accounts = new UserAccount[]
		{
			new FacebookUserAccount(),
			new SocialServicesUserAccount(),
			new DefaultUserAccount()
		};

		UpdateUserAccount();
	}

	/// <summary>
	/// Created on first access, which also runs the first account selection.
	/// </summary>
	public static UserAccountController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UserAccountController();
			}
			
			return _instance;
		}
	}

	public UserAccount GetActualUserAccount()
	{
		return _currentAccount;
	}
	
	public string GetActualUserId()
	{
		return _currentId;
	}

	public string GetActualUserToken()
	{
		return _currentToken;
	}

	public string GetServerAuthType()
	{
		return _currentAccount.GetServerAuthType();
	}

	/// <summary>
	/// Re-runs the selection and caches id and token. It returns true only when a different account
	/// object is chosen: a Facebook logout that falls back to the device account returns true, but
	/// a new id on the same account returns false.
	/// </summary>
	public bool UpdateUserAccount()
	{
		var prevAccount = _currentAccount;
		_currentAccount = GetActualAccount();
		_currentId = _currentAccount.GetId();
		_currentToken = _currentAccount.GetToken();

		bool isDifferent = prevAccount != _currentAccount;
		if (isDifferent && ResourceManager.GetGeneralSettings().DebugMode)
		{
			if (prevAccount != null)
			{
				Debug.LogWarningFormat("Account changed (from {0} to {1}); Current id now = {2}", prevAccount.GetType(), _currentAccount.GetType(), _currentId);
			}
			else
			{
				Debug.LogWarningFormat("Account entered: {0}; Current id now = {1}", _currentAccount.GetType(), (_currentId));
			}
		}
		return isDifferent;
	}

	/// <summary>
	/// The first active account wins. DefaultUserAccount inherits IsActive returning true, so the
	/// loop reaches it when the others are inactive; the exception is reached only if no account is
	/// active.
	/// </summary>
	private UserAccount GetActualAccount()
	{
		for (int i = 0; i < _accounts.Length; i++)
		{
			if(_accounts[i].IsActive())
			{
				return _accounts[i];
			}
		}

		throw new Exception();
	}
}
