/*
 * Drives the swap booster on the match-3 field. Pressing a swappable chip with at least one
 * swappable neighbour selects it and, if needMask is set, overlays a mask shaped and turned toward
 * the open sides. Releasing the same slot clears the selection unless SelectMode keeps it. While
 * the component is enabled, a coroutine waits for the session, turns on forced swaps, and after a
 * move spends the booster, refreshes the HUD and disables the component.
 */
using System.Collections;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Engine
{
	public class BoosterSwap : MonoBehaviour 
	{
		public bool needMask = true;

		private const int LEFT_SIDE		= 0;
		private const int RIGHT_SIDE	= 1;
		private const int TOP_SIDE		= 2;
		private const int BOTTOM_SIDE	= 3;

		public System.Action<Slot> OnSelectSlot;

		public bool	SelectMode;
		public bool LockIfSelected;

		private bool _selector;
		Slot _selectedSlot;
		/// <summary>
		/// OnSelectSlot fires only on an actual change, including the change back to null.
		/// </summary>
		public Slot SelectedSlot
		{
			get { return _selectedSlot; }
			private set
			{
				if (_selectedSlot != value)
				{
					_selectedSlot = value;
					if(OnSelectSlot != null)
						OnSelectSlot(_selectedSlot);
				}
			}
		}
		UIImageMaskController _currentMask;

		/// <summary>
		/// Returns selection, mask, coroutine and toggle state to their starting values; used on
		/// disable and after the swap.
		/// </summary>
		void SoftReset()
		{
			if (_currentMask)
				Destroy(_currentMask.gameObject);

			SelectedSlot = null;
			if (_currSwapRoutine != null)
			{
				StopCoroutine(_currSwapRoutine);
				_currSwapRoutine = null;
			}
			_selector = false;
		}

		void OnEnable() 
		{
			_currSwapRoutine = StartCoroutine(SwapRoutine());
		}

		void OnDisable()
		{
			SoftReset();
			if (MonoSingleton<AnimationAssistant>.HasInstance)
				MonoSingleton<AnimationAssistant>.Instance.forceSwap = false;
		} 

		private void OnPressStartSlotHandler(Slot slot)
		{
			if (!enabled)
				return;
			if (SelectedSlot != null)
				return;
			if (!CheckSlotForSwap(slot)) 
				return;

			if (_currentMask)
				Destroy(_currentMask.gameObject);

			bool[] sides;
			// A slot with no swappable neighbour gets no selection and no mask.
			int maskId = GetMaskId(slot, out sides);
			if (maskId == 0)
				return;

			SelectedSlot = slot;

			if (needMask)
			{
				var prefab = ResourceManager.GetResource<GameObject>("UI/Match3/SwapMask/SwapMask" + maskId, string.Empty);
				Vector3 screenPosition = MonoSingleton<FieldCamera>.Instance.camera.WorldToScreenPoint(slot.transform.position);
				// The mask fades from half to full opacity and shrinks from 1.2 times to the field
				// scale over 0.4 seconds.
				_currentMask = CreateMask(prefab, screenPosition, 0.5f, 1.0f, GetScale() * 1.2f, GetScale(), 0.4f);
				SetupMask(_currentMask, maskId, sides);
			}
		}

		public virtual float GetScale()
		{
			// Measures the on-screen length from the field origin to a point offset by slotOffset
			// on every axis and divides it by a fixed divisor, so the mask size tracks how large a
			// slot appears on screen.
			Vector3 fieldBounds = FieldCamera.WorldToScreenPoint(Vector3.one * MonoSingleton<FieldAssistant>.Instance.slotOffset);
			Vector3 fieldCenter = FieldCamera.WorldToScreenPoint(Vector3.zero);

			float slotWidth = Vector3.Distance(fieldBounds, fieldCenter);
			return slotWidth / 202.5f;
		}

		private void OnPressEndSlotHandler(Slot slot)
		{
			if (!enabled)
				return;
			if (SelectedSlot == null || SelectedSlot != slot)
				return;
			// In SelectMode the first release on the selected slot keeps it selected and the
			// second clears it. With LockIfSelected set, the selection then stays until SoftReset.
			if (SelectMode)
			{
				if (LockIfSelected && _selector)
					return;
				_selector = !_selector;
				if (_selector)
					return;
			}
			SelectedSlot = null;

			if (_currentMask)
				Destroy(_currentMask.gameObject);
		}

		private bool CheckSlotForSwap(Slot slot)
		{
			return slot != null && !MonoSingleton<FieldAssistant>.Instance.IsSlotLocked(slot) && slot.GetChip() && (!slot.GetChip() || !slot.GetChip().LockSwap);
		} 

		/// <summary>
		/// Counts swappable neighbours. Two that meet at a corner, such as left and top, become 5.
		/// An opposite pair such as left and right stays 2, and four neighbours give 4.
		/// </summary>
		private int GetMaskId(Slot slot, out bool[] sides)
		{
			// 1, 2, 3, 5
			int maskId = 0;
			sides = new bool[4]; 

			var left = sides[LEFT_SIDE]		= CheckSlotForSwap(slot.leftSlot);
			var right = sides[RIGHT_SIDE]	= CheckSlotForSwap(slot.rightSlot);
			var top = sides[TOP_SIDE]		= CheckSlotForSwap(slot.topSlot);
			var bottom = sides[BOTTOM_SIDE]= CheckSlotForSwap(slot.bottomSlot);

			if (left)
				maskId++;
			if (right)
				maskId++;
			if (top)
				maskId++;
			if (bottom)
				maskId++;
			if (maskId == 2)
			{
				if (left && top || top && right || bottom && right || bottom && left)
					maskId = 5;
			}
			return maskId;
		}

		/// <summary>
		/// Flips and mirrors turn the prefab's shape toward the open sides. A case that matches no
		/// branch, such as a single neighbour on top, leaves the prefab as it is.
		/// </summary>
		private void SetupMask(UIImageMaskController mask, int maskId, bool[] sides)
		{

			if (maskId == 1)
			{
				if (sides[LEFT_SIDE])
				{
					mask.flipXY = true;
					mask.mirrorY = true;
				}
				else if (sides[RIGHT_SIDE])
				{
					mask.flipXY = true;
				}
				else if (sides[BOTTOM_SIDE])
				{
					mask.mirrorY = true;
				}
			}

			if (maskId == 2 && sides[LEFT_SIDE])
	          mask.flipXY = true;

			if (maskId == 3)
			{
				if (!sides[LEFT_SIDE])
					mask.mirrorX = true;
				else
				{
					if (!sides[TOP_SIDE])
						mask.flipXY = true;
					else if (!sides[BOTTOM_SIDE])
					{
						mask.flipXY = true;
						mask.mirrorX = true;
					}
				}
			}

			if (maskId == 5)
			{
				if (sides[RIGHT_SIDE] && sides[TOP_SIDE])
					mask.mirrorX = true;
				else if (sides[RIGHT_SIDE] && sides[BOTTOM_SIDE])
				{
					mask.mirrorX = true;
					mask.mirrorY = true;
				}
				else if (sides[LEFT_SIDE] && sides[BOTTOM_SIDE])
				{
					mask.mirrorY = true;
				}
			}
			mask.ApplyParams();
		}

		private UIImageMaskController CreateMask(GameObject prefab, Vector2 pos, float fromOpacity, float toOpacity, float fromScale, float toScale, float duration = 1)
		{
			UIImageMaskController mask = GameObject.Instantiate(prefab).GetComponent<UIImageMaskController>();
			mask.transform.SetParent(UIMainController.Instance.GetWindow("Match3Window").ContainerForPopups, false);
			mask.position = pos;
			mask.scale = Vector2.one * fromScale;
			mask.opacity = fromOpacity;

			// Tweens run only when the start and end values differ, and each step reapplies the
			// mask so the change shows.
			if (fromOpacity != toOpacity)
				DG.Tweening.DOTween.To(() => mask.opacity, x => {  mask.opacity = x; mask.ApplyParams(); }, toOpacity, duration);
			if (fromScale != toScale)
				DG.Tweening.DOTween.To(() => mask.scale.x, x => { mask.scale.x = mask.scale.y = x; mask.ApplyParams(); }, toScale, duration);

			return mask;
		}

		Coroutine _currSwapRoutine;

		IEnumerator SwapRoutine()
		{
			yield return StartCoroutine(Utils.WaitFor(MonoSingleton<SessionAssistant>.Instance.CanIWait));
			int currentEventCount = MonoSingleton<SessionAssistant>.Instance.EventCount;
			int currentMovesCount = MonoSingleton<SessionAssistant>.Instance.MovesCount;
			MonoSingleton<AnimationAssistant>.Instance.forceSwap = true;
			// Loops until both the event count and the move count have changed since the wait
			// ended; the routine then adds one more move itself.
			while (currentEventCount == MonoSingleton<SessionAssistant>.Instance.EventCount || currentMovesCount == MonoSingleton<SessionAssistant>.Instance.MovesCount)
				yield return 0;
			MonoSingleton<AnimationAssistant>.Instance.forceSwap = false;		
			MonoSingleton<SessionAssistant>.Instance.MovesCount++;
			SoftReset();

			// Analytics is reported only when UseBooster succeeds, but the booster is deselected
			// either way.
			if (MonoSingleton<GameController>.Instance.UseBooster(BoosterType.Swap))
				SessionAssistant.logic.AnalyticsCollector.OnUseBooster(BoosterType.Swap);
			
			MonoSingleton<GameController>.Instance.DeselectBooster(BoosterType.Swap);
			if (!SessionAssistant.logic.IsFirstMoveMaked)
				SessionAssistant.logic.ProcessFirstMove();
			MonoSingleton<HUDController>.Instance.RefreshBoosterButtons();
			enabled = false;
		}
	}
}
