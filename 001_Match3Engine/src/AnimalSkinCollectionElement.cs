/*
 * Handles a click on an animal skin icon. A locked skin pans the camera and then opens the pet
 * customization window for purchase. An unlocked skin is applied to the character at once. The
 * click result is true only when a different skin was active and that skin's shop element was
 * found and unmarked as applied.
 */
using UnityEngine;

public class AnimalSkinCollectionElement : AnimalCollectionElementBase
{
	public AnimalSkinCollectionElement(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}

	public override bool OnIconSkinClick()
	{
		// With no preview available the click returns false and neither the camera nor the windows
		// are touched.
		if (!IsPreviewAvaliable())
		{
			return false;
		}
		if (Locked)
		{
			EventHelper.SafeCall(BeforePreviewAction);
			FocusOnTarget(OpenCustomizationForPurchase);
			return false;
		}
		bool result = false;
		// If the character rejects the skin id, no skin is set, but the camera still focuses and
		// the container window still closes.
		if (base.Character.CheckCharacterSkin(base.SkinId))
		{
			if (base.Character.GetActiveSkinName() != base.SkinId)
			{
				ShopElement shopElementById = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(base.Character.GetActiveSkinName());
				if (shopElementById != null)
				{
					shopElementById.skinApplied = false;
					result = true;
				}
			}
			// This runs even when the skin is already active; only the unmarking of the old
			// element depends on the ids differing.
			base.Character.SetCharacterSkin(base.SkinId);
		}
		FocusOnTarget();
		CloseContainerWindow();
		return result;
	}

	protected override void OpenCustomizationForPreview()
	{
		Debug.LogError("not implemented");
	}

	public override void OnCutSceneComplete()
	{
		base.OnCutSceneComplete();
		// The character AI is re-enabled only after the base cut-scene handling has run.
		base.Character.CharacterAI.Enable();
	}

	protected override void OpenCustomizationForPurchase()
	{
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").OpenCustomizePetWindowForPurchase(delegate(PopupCallbackParameters x)
		{
			EventHelper.SafeCall(AfterPreviewAction, x);
		}, false, null, GetCharacterSkinById());
	}

	/// <summary>
	/// Character skins are looked up among character skins; every other element type falls through
	/// to the pet skin lookup.
	/// </summary>
	private AnimalSkinCollectionElement GetCharacterSkinById()
	{
		if (shopElementType == ShopElementType.CharacterSkin)
		{
			return MonoSingleton<GameController>.Instance.MagicBox.GetCharacterSkinById(base.SkinId);
		}
		return MonoSingleton<GameController>.Instance.MagicBox.GetPetSkinById(base.SkinId);
	}

	public override bool IsObjectEnabled()
	{
		// A skin with no matching object lot counts as enabled.
		ShopElement objectLotByName = MonoSingleton<GameController>.Instance.MagicBox.GetObjectLotByName(base.ElementName);
		if (objectLotByName == null)
		{
			return true;
		}
		return objectLotByName.IsObjectEnabled();
	}
}
