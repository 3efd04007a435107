/*
 * A board chip that, when matched, matched beside, exploded or cleared, hands a collect record to
 * the session logic and then destroys itself; Start gives each instance a random sprite from its
 * list.
 */
using System;
using Match3Engine;
using UnityEngine;

namespace Match3Engine
{
	public class Shovel : Chip
	{
		private void Start()
		{
			if (this.sprites != null && this.sprites.Length > 0)
			{
				this.mainRenderer.sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
			}
		}

		public override string MechSetName
		{
			get
			{
				return "Shovel";
			}
		}

		public bool TryCrush(bool force = false)
		{
			// The destroing flag makes later triggers return false, so collection normally runs
			// once; force skips this check.
			if (!force && this.destroing)
			{
				return false;
			}
			this.destroing = true;
			CollectItemData data = new CollectItemData
			{
				id = this.Id,
				mechSettingsName = this.MechSetName,
				item = this._tr,
				bornPos = this._tr.position
			};
			bool flag = Match3Engine.SessionAssistant.logic.Collect(data);
			if (!flag)
			{
				UnityEngine.Debug.LogError("Can't collect shovel!");
			}
			// The chip is destroyed even when Collect fails.
			this.DestroyChip();
			return true;
		}

		public override bool OnMatch()
		{
			this.TryCrush(false);
			// Returns false whatever TryCrush reported.
			return false;
		}

		public override bool OnMatchNear(int nearId)
		{
			return this.TryCrush(false);
		}

		public override bool OnExplode()
		{
			return this.TryCrush(false);
		}

		public override bool OnClear()
		{
			base.OnClear();
			// Clearing forces the crush.
			return this.TryCrush(true);
		}

		[SerializeField]
		private SpriteRenderer mainRenderer;

		[SerializeField]
		private Sprite[] sprites;
	}
}
