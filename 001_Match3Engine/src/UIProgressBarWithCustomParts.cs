/*
 * A progress bar between MinValue and MaxValue with marks of its own along it (CreatePart: a copy
 * of the part template at the mark's place, showing its value), as the piggy bank's popup shows its
 * buy parts' thresholds. SetData sets the top and the value; the fill shows the value's share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBarWithCustomParts : MonoBehaviour
{
	[SerializeField] protected Image m_Fill;
	[SerializeField] protected RectTransform m_PartsRoot;
	[SerializeField] protected UIProgressBarPart m_PartTemplate;

	protected readonly Dictionary<int, UIProgressBarPart> m_Parts = new Dictionary<int, UIProgressBarPart>();

	public int MinValue { get; set; }
	public int MaxValue { get; set; }
	public int CurrentValue { get; protected set; }

	public void CreatePart(int index, int value)
	{
		UIProgressBarPart part;
		if (!m_Parts.TryGetValue(index, out part))
		{
			part = Instantiate(m_PartTemplate, m_PartsRoot);
			part.gameObject.SetActive(true);
			m_Parts[index] = part;
		}
		part.SetValue(value);
		part.transform.localPosition = new Vector3(m_PartsRoot.rect.width * GetShare(value), 0f, 0f);
	}

	public void SetData(int maxValue, int value, int previousValue)
	{
		MaxValue = maxValue;
		CurrentValue = value;
		if (m_Fill)
		{
			m_Fill.fillAmount = GetShare(value);
		}
	}

	private float GetShare(int value)
	{
		return MaxValue > MinValue ? Mathf.Clamp01((float)(value - MinValue) / (MaxValue - MinValue)) : 0f;
	}
}
