/*
 * Builds A/B test analytics requests and posts them to a configured endpoint. The private payment
 * path fills an ABPaymentDTO, prefixes the group name from analytics settings and hands the DTO to
 * Post. Post starts a coroutine on this component that serializes the payload to UTF-8, sends it
 * with Unity's WWW and logs the URL and the reply when DebugMode is on.
 */
using Assets.Scripts.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ABAnalytics : MonoBehaviour
{
	/// <summary>
	/// Request headers passed with every post; nothing in this class adds entries.
	/// </summary>
	private Dictionary<string, string> _headers = new Dictionary<string, string>();


	public void Init(string abTestId)
	{
	}

	public void OnLevelEnd(int levelId, bool won, LevelEndAnalyticsData data, ABLevelData abData)
	{
	}
	public void OnPayment(string txnId, string itemName, float itemPrice, ABSavesData abSavesData)
	{
	}

	/// <summary>
	/// TryParse leaves the result at 0 when the id is null or not numeric; for example "12345"
	/// gives 12345 and "abc" gives 0.
	/// </summary>
	private int GetUserIdInt()
	{
		int userIdInt;
		int.TryParse(AppUtils.GetActualUserId(), out userIdInt);

		return userIdInt;
	}

	/// <summary>
	/// Plain concatenation: a prefix "test_" with group "B" gives "test_B".
	/// </summary>
	private string AppendGroupNamePrefix(string abGroupName)
	{
		return ResourceManager.GetAnalyticsSettings().GetABTestingPrefix() + abGroupName;
	}

	private void OnPayment(int userId, string txnId, string itemName, float itemPrice, int levelId, string abGroupName, int abv)
	{
		ABPaymentDTO paymentDTO = new ABPaymentDTO();
		paymentDTO.userId = userId;
		paymentDTO.levelId = levelId;
		paymentDTO.orderId = txnId;
		paymentDTO.itemName = itemName;
		paymentDTO.itemPrice = itemPrice;
		paymentDTO.ab = AppendGroupNamePrefix(abGroupName);
		paymentDTO.ab_v = abv;

		Post("OnPayment ", paymentDTO);
	}

	/// <summary>
	/// The coroutine belongs to this MonoBehaviour, so Unity stops the request if the component's
	/// GameObject is deactivated or destroyed.
	/// </summary>
	private void Post<T>(String methodName, T postData)
	{
		StartCoroutine(PostCoroutine(methodName, postData));
	}

	private IEnumerator PostCoroutine<T>(String methodName , T postData)
	{
		// No separator is inserted, so methodName is appended directly to the base URL.
		string path = string.Format(ResourceManager.GetAnalyticsSettings().GetABAnalyticsURL() + methodName);
		byte[] body = Encoding.UTF8.GetBytes(SerializationUtils.SerializeIfNotString(postData));
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.Log("AB Analytics request: " + path);
		WWW www = new WWW(path, body, _headers);
		// Suspends until the request finishes; the error or text is read only after that.
		yield return www;
		if (ResourceManager.GetGeneralSettings().DebugMode) Debug.LogFormat("ABAnalytics response = {0}", (www.error != null ? www.error : www.text));
		www.Dispose();
	}
}
