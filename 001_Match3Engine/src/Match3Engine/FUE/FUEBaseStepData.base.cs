/*
 * The data of one tutorial step: where its hint popup shows and hides, the hint's text, the mask
 * that leaves the shown place open, and the step's scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
	[Serializable]
	public abstract class FUEBaseStepData
	{
		public List<Vector3> popupShownPositions = new List<Vector3>();
		public List<Vector3> popupHidePositions = new List<Vector3>();
		public string popupTextKey;
		public FUEMaskProperties maskProperties = new FUEMaskProperties();
		public float scale = 1f;

		public float GetScale()
		{
			return scale;
		}
	}
}
