/*
 * A row layout that its owner lays out again at once after adding or removing its elements.
 */
using UnityEngine.UI;

public class UIAdvancedLayoutGroup : HorizontalLayoutGroup
{
	public void RebuildLayout()
	{
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
	}
}
