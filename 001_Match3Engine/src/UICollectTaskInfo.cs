/*
 * One goal of the level in a task list (the HUD's progress panel, the task and offer windows): the
 * icon of the item to collect and how many are still to collect, or a text; SpecialText shows the
 * tournament points at stake.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UICollectTaskInfo : MonoBehaviour
{
	public Image Image;
	public TMP_Text Label;
	public TMP_Text SpecialText;

	// The goal icons by item id.
	public Sprite[] icons = new Sprite[0];

	public int Id { get; private set; }

	public void SetIcon(int id)
	{
		Id = id;
		Image.sprite = id >= 0 && id < icons.Length ? icons[id] : null;
	}

	// What is left to collect: nothing left shows 0.
	public void SetData(int collected, int need)
	{
		Label.text = Mathf.Max(need - collected, 0).ToString();
	}

	public void SetData(string text, int count)
	{
		Label.text = text;
	}

	public void DestroyWithAnim()
	{
		transform.DOScale(Vector3.zero, 0.3f).OnComplete(() => Destroy(gameObject));
	}
}
