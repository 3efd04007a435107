/*
 * Passes when the IAP history's IsDepositor result equals isDepositor, so setting isDepositor to
 * false selects non-depositors.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("PaySegments")]
	public class DepositorConditionNode : ConditionNode
	{
		public bool isDepositor;

		protected IAPHistory IAPHistory
		{
			get
			{
				return StorageController.Instance.IAPHistory;
			}
		}

		public override bool GetState()
		{
			return IAPHistory.IsDepositor() == isDepositor;
		}
	}
}
