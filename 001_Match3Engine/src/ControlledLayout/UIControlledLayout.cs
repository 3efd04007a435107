/*
 * A layout that its owner controls: the layout groups on its rectangle place its children when the
 * owner asks (CalculateLayout, after it has added or removed elements), at once rather than at the
 * next canvas update. A child added (AddChild) is put under the layout's rectangle, last.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ControlledLayout
{
	[RequireComponent(typeof(RectTransform))]
	public class UIControlledLayout : MonoBehaviour, IWithLayout
	{
		public void AddChild(RectTransform child)
		{
			child.SetParent(transform, false);
			child.SetAsLastSibling();
		}

		public void CalculateLayout()
		{
			LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
		}
	}
}
