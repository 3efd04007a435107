/*
 * Event chip placed on the match-3 field by the Halloween task logic. Initialize stores the goal
 * as the item id and the color as the chip's id and collect id, then picks a sprite from a bundled
 * collection by goal group and color. Matching, exploding, clearing and the hammer all run
 * TryCrush. TryCrush detaches the chip, notifies IMatch3ColorChipHandler listeners so points are
 * counted, and destroys the chip. A plain tap only plays the goal's tap effect and animation.
 */
using System.Collections;
using Core.InputModule.GameHandlers;
using UnityEngine;

namespace Match3Engine
{
	public class HalloweenElement : Chip
	{
		[SerializeField]
		private SpriteRenderer itemRenderer;

		private int _itemId = 0;

		[SerializeField]
		private string _spriteCollectionName = "HalloweenElementArtCollection";

		[SerializeField]
		private string _spriteCollectionBundleName = "event_halloween2019";

		[SerializeField]
		private string _ghostTapEffect = "GhostTapEffect";

		[SerializeField]
		private string _pumpkinTapEffect = "PumpkinTapEffect";

		[SerializeField]
		private string _skullTapEffect = "SkullTapEffect";

		public override string MechSetName => "HalloweenElement";

		public void Initialize(int itemId, int colorId)
		{
			_itemId = itemId;
			_id = colorId;
			_collectId = colorId;
			SpriteCollection targetSprites = MonoSingleton<AssetBundlesLoader>
				.Instance
				.GetBundleAssetByName<SpriteCollection>(
					_spriteCollectionBundleName,
					_spriteCollectionName);
			// itemId is 1-based: itemId 2 with colorId 3 uses group 1, sprite 3.
			SpriteCollection.SpriteGroup spriteGroup = targetSprites.GetSpriteGroup(itemId - 1);
			// Remapped after _id and _collectId are set, so a chip with color 10 keeps id 10 but
			// shows sprite 6.
			if (colorId == 10)
			{
				colorId = 6;
			}

			itemRenderer.sprite = spriteGroup.sprites[colorId];
		}

		public void TryCrush()
		{
			matching = true;
			destroing = true;
			// The chip is removed from its slot before handlers run and before it is destroyed.
			if ((bool)Parent)
			{
				Parent.Remove(this);
			}

			EventManager.Instance.Call<IMatch3ColorChipHandler>(x => x.OnColorChipCollect(this));
			DestroyChip();
		}

		private IEnumerator DestroyChipNowRoutine()
		{
			Animation anim = GetComponent<Animation>();
			PlayAnimation("Destroy", false);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);
			MechSet.PlayEffect<EffectBase>("CrushEffect", _tr.position);
			WaitWhile wait_anim = new WaitWhile(() => anim.isPlaying);
			yield return wait_anim;
			DestroyChip();
		}

		public override bool OnMatch()
		{
			TryCrush();
			return false;
		}

		public override bool OnExplode()
		{
			TryCrush();
			return true;
		}

		public override bool OnClear()
		{
			base.OnClear();
			TryCrush();
			return true;
		}

		public override void OnClick(IHandlerVisitor visitor)
		{
			visitor.OnClick(this);
		}

		public override void OnHammerClick(HammerHandlerVisitor visitor)
		{
			visitor.ApplyHammer(this, () =>
			{
				TryCrush();
				return true;
			});
		}

		public override bool OnDefaultClick(Slot selected)
		{
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName);
			MechSet.PlayEffect<EffectBase>(GetTapEffect(), GetElementCenter());
			StopAnimation();
			PlayAnimation(_tapAnimClipName, false);
			return true;
		}

		private string GetTapEffect()
		{
			// Goals 1 to 3 each map to a tap effect; any other id gives an empty effect name.
			if (_itemId == 1)
			{
				return _ghostTapEffect;
			}

			if (_itemId == 2)
			{
				return _pumpkinTapEffect;
			}

			if (_itemId == 3)
			{
				return _skullTapEffect;
			}

			return string.Empty;
		}
	}
}
