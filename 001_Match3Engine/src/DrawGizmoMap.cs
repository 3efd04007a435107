/*
 * Draws editor gizmo lines in the scene view, all at depth ZCoord. One loop over x from
 * -halfLongDiagonal up to 0 in steps of 0.25 builds up to three mirrored grids, and DrawLinesGrid
 * adds a set of crossing sloped lines. The booleans choose which parts are drawn, and each part
 * sets Gizmos.color before drawing its lines. SetToDefault, run from the context menu, restores
 * every field except halfLongDiagonal.
 */
using UnityEngine;

public class DrawGizmoMap : MonoBehaviour {

	public int halfLongDiagonal=800;  	// длинная половина диагонали [всего 2 * L]
	public Color OrtograthicGizmoColor= new Color(0f,0f,0f,0.4f);
	public Color HorizontalGizmoColor=new Color( 0f, 0f, 0f, 0.4f );
	public Color VerticalGizmoColor=new Color( 0f, 0f, 0f, 0.4f );
	public Color LinesGridGizmoColor= Color.black;


	private float y1;
	private float y2;

	public bool drawOrthographicGrid = false;
	public bool drawHorizontalGrid = false;
	public bool drawVerticalGrid = false;
	public bool drawLinesGrid=true;


	[Space]
	public float k=0.5f; 			// x[i+1] - x[i]
	public float Position=-392.625f;	// Позиция y
	public float size=1000; 			// длина линии
	public float step=1;			// шаг линий по Х
	public float ZCoord=-750;		// шаг глубины при разбиении	

	private float modifiedStep;
	private Vector3 camPos;

	void OnDrawGizmos()
	{
		// Рисуем Орто сетку
		for (float i = -halfLongDiagonal; i<0; i+=0.25f) {
			// Worked example with L = 800: at i = -800, y1 = 400 - 400 = 0 and y2 = 0 + 400 = 400;
			// at i = -400, y1 = -200 and y2 = 200. So y1 falls while y2 rises as i grows.
			y1=-i*0.5f-(halfLongDiagonal/2f);
			y2=-(i+halfLongDiagonal)*0.5f+(halfLongDiagonal/2f);
			
			if (drawOrthographicGrid) {
				
				Gizmos.color = OrtograthicGizmoColor;
				// Each segment spans L in x, from (x, y1) to (x + L, y2). The second line uses -y1
				// and -y2 to mirror the first across y = 0.
				Gizmos.DrawLine (new Vector3 (i + 0.25f, y1, ZCoord), new Vector3 (i + 0.25f + halfLongDiagonal, y2, ZCoord));
				Gizmos.DrawLine (new Vector3 (i + 0.25f, -y1, ZCoord), new Vector3 (i + 0.25f + halfLongDiagonal, -y2, ZCoord));
			}
			
			// горизонтальная сетка
			
			if (drawHorizontalGrid) {
				Gizmos.color = HorizontalGizmoColor;
				// Horizontal segments of length 2L sit at heights y1 and -y1, which mirrors them
				// about the x axis.
				Gizmos.DrawLine (new Vector3 (i + 0.25f, y1, ZCoord), new Vector3 (i + 0.25f + 2 * halfLongDiagonal, y1, ZCoord));
				Gizmos.DrawLine (new Vector3 (i + 0.25f, -y1, ZCoord), new Vector3 (i + 0.25f + 2 * halfLongDiagonal, -y1, ZCoord));
			
			}
			// вертикальная сетка
			if (drawVerticalGrid) {
				Gizmos.color = VerticalGizmoColor;
				// Vertical segments join y1 to -y1 at x, and y2 to -y2 at x + L.
				Gizmos.DrawLine (new Vector3 (i + 0.25f, y1, ZCoord), new Vector3 (i + 0.25f, -y1, ZCoord));
				Gizmos.DrawLine (new Vector3 (i + 0.25f + halfLongDiagonal, y2, ZCoord), new Vector3 (i + 0.25f + halfLongDiagonal, -y2, ZCoord));
			}
		}

		if (drawLinesGrid) {
			Gizmos.color=LinesGridGizmoColor;
			DrawLinesGrid ();
		}
	}

	[ContextMenu("Set To Default")]
	public void SetToDefault()
	{
		OrtograthicGizmoColor			=	new Color(0f,0f,0f,0.4f);
		HorizontalGizmoColor=new Color( 0f, 0f, 0f, 0.4f );
		VerticalGizmoColor=new Color( 0f, 0f, 0f, 0.4f );
		LinesGridGizmoColor=			Color.black;

		k=0.5f; 			// x[i+1] - x[i]
		Position=-392.625f;	// Позиция y
		size=1000; 			// длина линии
		step=1;			// шаг линий по Х

		ZCoord=-750;		// шаг глубины при разбиении	

		drawOrthographicGrid = false;
		drawHorizontalGrid = false;
		drawVerticalGrid = false;
		drawLinesGrid=true;
	}

	private void DrawLinesGrid()
	{
		// A zero or negative step would never move x1 toward 0, so the while loop below would
		// never end.
		if (step <= 0) {

			Debug.LogError ("Set step > 0");
			return;
		}
		
		// Each pass draws a line of slope k with intercept y1 and a line of slope -k with
		// intercept x2, both spanning size in x from x1. With the defaults, the first pair runs
		// from (-1000, -892.625) to (0, -392.625) and from (-1000, 892.625) to (0, 392.625). Each
		// pass then moves both intercepts apart by step and x1 right by step, which gives 1000
		// pairs.
		float x1 = -size;
		float y1 = Position;

		float x2 = -Position;
		float k_ = k;

		while (x1 < 0) 
		{
			Gizmos.DrawLine (new Vector3(x1, GetY(x1, k_, y1), ZCoord),
				new Vector3(x1 + size, GetY(x1 + size, k_, y1), ZCoord));

			Gizmos.DrawLine (new Vector3(x1, GetY(x1, -k_, x2), ZCoord),
				new Vector3(x1 + size, GetY(x1 + size, -k_, x2), ZCoord));

			y1 += step;
			x2 -= step;
			x1 += step;
		}

		
	}

	/// <summary>
	/// This is the line equation y = kx + b; the parameter k hides the field of the same name.
	/// </summary>
	private float GetY(float x, float k, float b)
	{
		return k * x + b;
	}

}
