/// <summary>
/// Patterns for elements flying to a target; Standart, value 0, is the default.
/// </summary>
public enum FlyingElementAnimType
{
	Standart,	// протянуть элемент к цели
	CenterX,	// сгруппировать частицы в центре и выпустить к цели
	Spiral,		// спиралью к цели
	M3Arc,
	M3UpThenTarget, 
	M3UpThenTargetX3,
	M3ArcWithScale,
	tPointsAdded,
	BezierCurve
}
