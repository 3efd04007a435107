/*
 * The places that a window sets its elements at: one position a element, in order (a special offer's
 * reward elements are made under them).
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
	public class UIElementPlacement : MonoBehaviour
	{
		public Transform[] positions = new Transform[0];
	}
}
