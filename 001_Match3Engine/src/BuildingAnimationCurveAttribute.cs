/*
 * Inspector tag on a building animation curve: the label and colour the curve is drawn with.
 */
using UnityEngine;

public class BuildingAnimationCurveAttribute : PropertyAttribute
{
	public string label;

	public CurveColor color;
}
