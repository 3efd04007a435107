/*
 * An element of a list in the UI that shows an object of the garden's catalogues (a lot, a plant, a
 * skin) that the player unlocks: its picture, the marks of the locked and unlocked states, its
 * texts for each, and its selection. A click on its picture (OnIconSkinClick) selects it; the kinds of
 * element say what more it does. ParentContainer is the container that holds it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILockedObject : UIObject<BaseLockedObject>, IPoolableObject
{
	public Image PhotoImage;

	public GameObject ActiveSprite;

	public GameObject LockedSprite;

	public GameObject SelectedFrame;

	public TextMeshProUGUI textElement;

	public TextMeshProUGUI textElementWhenLocked;

	public Button iconButton;

	public MonoBehaviour ParentContainer { get; set; }

	public virtual void Awake()
	{
		if (iconButton != null)
		{
			iconButton.onClick.AddListener(OnIconSkinClick);
		}
	}

	public T CastOrigin<T>() where T : BaseLockedObject
	{
		return Origin as T;
	}

	protected override void OnOriginSet()
	{
		UpdateImage();
	}

	/// <summary>
	/// Shows the locked or unlocked marks of the origin.
	/// </summary>
	public virtual void UpdateImage()
	{
		bool locked = Origin == null || Origin.Locked;
		ActiveSprite.SetActive(!locked);
		LockedSprite.SetActive(locked);
	}

	public virtual void OnIconSkinClick()
	{
		SetState(true);
	}

	/// <summary>
	/// Selects the element or takes its selection away.
	/// </summary>
	public void SetState(bool selected)
	{
		SelectedFrame.SetActive(selected);
	}

	/// <summary>
	/// Shows the skin's picture from the common resources.
	/// </summary>
	public virtual void ChangeSprite(string skinId)
	{
		PhotoImage.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", skinId, true);
	}

	public void Reset()
	{
		SetState(false);
	}

	public void InitPool()
	{
	}
}
