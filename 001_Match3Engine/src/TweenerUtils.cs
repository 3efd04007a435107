/*
 * Builds point arrays for curved flight paths and passes them to DOTween's DOPath on the object's
 * transform, returning the tween to the caller. The spiral variants loop out to one side of the
 * start before heading to the target; the side depends on where the target lies relative to the
 * start. The parabolic variants bend through apex points from GetCentrPoint, which pushes the
 * midpoint sideways by a height set by an angle. GetDuration returns only an adjustment, not a
 * full duration.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class TweenerUtils : MonoBehaviour {

	//螺旋移动
	public static Tween MoveBySpiral(GameObject flyObject,Vector3 from, Vector3 to, float duration,PathType pathType = PathType.CatmullRom,PathMode pathMode = PathMode.Full3D,float angle1 = 45, bool isLeft = true) {
		List<Vector3> points = new List<Vector3>();
		float tmpOffsetZ = 2.6f;
		int index = 10;
		// Covers targets at or left of the start and no more than 1.5 above it, and loops to the
		// right then down. With from at the origin the points are (0.26,1.04), (1.04,1.56),
		// (2.08,1.3), (2.6,0) and (1.56,-1.56), then the midpoint between the last of these and
		// the target.
		if (from.x >= to.x && from.y >= to.y - 1.5f) {
			points.Add(from + new Vector3(0.1f * tmpOffsetZ, 0.4f * tmpOffsetZ));
			points.Add (from + new Vector3 (0.4f, 0.6f) * tmpOffsetZ);
			points.Add (from + new Vector3 (0.8f, 0.5f) * tmpOffsetZ);
			points.Add (from + new Vector3 (1f, 0f) * tmpOffsetZ);
			points.Add (from + new Vector3 (0.6f, -0.6f) * tmpOffsetZ);
			points.Add ((from + new Vector3(0.6f, -0.6f) * tmpOffsetZ + to) / 2);
		} else if(from.x <= to.x && from.y >= to.y -1.5f){
			points.Add (from + new Vector3 (-0.1f, 0.4f) * tmpOffsetZ);
			points.Add (from + new Vector3 (-0.4f, 0.6f) * tmpOffsetZ);
			points.Add (from + new Vector3 (-0.8f, 0.5f) * tmpOffsetZ);
			points.Add (from + new Vector3 (-1f, 0f) * tmpOffsetZ);
			points.Add (from + new Vector3 (-0.6f, -0.6f) * tmpOffsetZ);
			points.Add ((from + new Vector3(-0.6f, -0.6f) * tmpOffsetZ + to) / 2);
		} else {
			// Targets well above the start get a short rise instead of a loop, and duration
			// shrinks by 0.5. Callers therefore need to pass more than 0.5 to keep the duration
			// positive.
			points.Add (from + new Vector3 (0, 0.5f) * tmpOffsetZ);
			// With A = from+(0,2.08), this point is (3A+to)/4, a quarter of the way from A toward
			// the target.
			points.Add (((from + new Vector3(0, 0.8f) * tmpOffsetZ + to) / 2 + (from+new Vector3(0,0.8f) * tmpOffsetZ)) / 2);
			duration -= 0.5f;
		}
		points.Add (to);
		// The last argument sets DOPath's curve resolution to 10 for the curved path types.
		return flyObject.transform.DOPath (points.ToArray (), duration, pathType, pathMode, index);
	}

	//螺旋阴影
	public static Tween MoveBySpiralShadow(GameObject flyObject,Vector3 from, Vector3 to, float duration,PathType pathType = PathType.CatmullRom,PathMode pathMode = PathMode.Full3D,float angle1 = 45, bool isLeft = true) {
		List<Vector3> points = new List<Vector3>();
		float tmpOffsetZ = 2.6f;
		int index = 10;
		// The shadow loop uses slightly shifted offsets and branches only on x. An equal x takes
		// the left-loop branch.
		if (from.x > to.x) {
            points.Add (from + new Vector3 (0.05f, 0.35f) * tmpOffsetZ);
			points.Add (from + new Vector3 (0.35f, 0.55f) * tmpOffsetZ);
			points.Add (from + new Vector3 (0.75f, 0.45f) * tmpOffsetZ);
            points.Add(from + new Vector3(0.95f, -0.05f) * tmpOffsetZ);
            points.Add (from + new Vector3 (0.55f, -0.65f) * tmpOffsetZ);

            // A rising target adds a point just left of and below the start, so the shadow swings
            // back under the start before climbing.
            if (from.y < to.y) {
				points.Add (from + new Vector3(-0.05f,-0.65f) * tmpOffsetZ);
				points.Add ((from + new Vector3(-0.05f,-0.65f)* tmpOffsetZ + to)/2);
			} else {
				points.Add ((from + new Vector3(0.55f,-0.65f) * tmpOffsetZ+ to)/2);
			}
		} else {
            points.Add (from + new Vector3 (-0.15f, 0.35f) * tmpOffsetZ);
            points.Add (from + new Vector3 (-0.45f, 0.55f) * tmpOffsetZ);
			points.Add (from + new Vector3 (-0.85f, 0.45f) * tmpOffsetZ);
            points.Add (from + new Vector3 (-1.05f, -0.05f) * tmpOffsetZ);
            points.Add (from + new Vector3 (-0.65f, -0.65f) * tmpOffsetZ);

            if(from.y < to.y){
				// Uses the same extra point, (-0.05,-0.65) scaled, as the right-loop branch.
				points.Add (from + new Vector3(-0.05f,-0.65f) * tmpOffsetZ);
				points.Add ((from + new Vector3(-0.05f,-0.65f)* tmpOffsetZ + to)/2);
			}else{
				points.Add ((from + new Vector3(-0.65f,-0.65f ) * tmpOffsetZ+ to)/2);
			}
		}
		points.Add (to);
		return flyObject.transform.DOPath(points.ToArray(), duration, pathType, pathMode, index);								   
	}

	//抛物线
	public static Tween MoveByParabolic(GameObject flyObject,Vector3 from, Vector3 to, float duration,PathType pathType = PathType.CatmullRom,PathMode pathMode = PathMode.Full3D,float angle1 = 45, bool isLeft = true) {
		// The five points go up one unit, then one unit sideways (left when isLeft), then to an
		// apex from GetCentrPoint on the side opposite isLeft, then to the target.
		Vector3[] points = new Vector3[5];
		points[0] = from;
		points[1] = from + new Vector3(0,1,0);
		points[2] = points[1] + (isLeft ? new Vector3(-1,0,0) : new Vector3(1,0,0));
		points[3] = GetCentrPoint(from, to, angle1,!isLeft);
		points[4] = to;
		return flyObject.transform.DOPath (points, duration, pathType, pathMode);
	}

	public static Tween MoveByParabolic3Points(GameObject flyObject,Vector3 from, Vector3 to, float duration,PathType pathType = PathType.CatmullRom,PathMode pathMode = PathMode.Full3D,float angle1 = 45, bool isLeft = true) {
		Vector3[] points = new Vector3[3];
		points[0] = from;
		points[1] = GetCentrPoint(from, to, angle1,!isLeft);
		points[2] = to;
		return flyObject.transform.DOPath (points, duration, pathType, pathMode);
	}

	public static Tween MoveByParabolic5Points(GameObject flyObject,Vector3 from, Vector3 to, float duration,PathType pathType = PathType.CatmullRom,PathMode pathMode = PathMode.Full3D,float angle1 = 45,float angle2 = 45, bool isLeft = true) {
		Vector3[] points = new Vector3[5];
		points[0] = from;
		// The main apex is computed first because points 1 and 3 are the apexes of the two half
		// spans, each bent by angle2.
		points[2] = GetCentrPoint(from, to, angle1,isLeft);
		points[4] = to;
		points[1] = GetCentrPoint(from, points[2], angle2, isLeft);
		points[3] = GetCentrPoint(points[2], to, angle2,isLeft);
		return flyObject.transform.DOPath (points, duration, pathType, pathMode);
	}

	//输入两个坐标，以及角度，得到弧线中点坐标
	private static Vector3 GetCentrPoint(Vector3 from,Vector3 to,float angle1,bool isLeft) {
		
		Vector3 centrPoint = Vector3.zero;
		// For example, from (0,0,0), to (4,0,0) and an angle of 45 give width 2, height 2·tan45 =
		// 2 and midpoint (2,0,0). Angles near 90 make the height very large.
		float width = Vector3.Distance(from,to) / 2f;
		float height = width * Mathf.Tan(angle1 * Mathf.Deg2Rad);
		centrPoint.x = (from.x + to.x) / 2f;
		centrPoint.y = (from.y + to.y) / 2f;
		centrPoint.z = to.z;

		//向量积的方向 = 从 被乘向量 转换成 乘向量
		Vector3 direction = Vector3.Cross(from - centrPoint, Vector3.forward).normalized;
		return centrPoint + direction * (isLeft ? height : -height);
	}

	public static float GetDuration(Vector3 from, Vector3 to) {
		float duration = 0;
		// Returns 0, or -0.5 when the target is more than 1.5 above the start, for adding to a
		// base duration.
		if (from.y < to.y - 1.5f) {
			duration -= 0.5f;
		}
		return duration;
	}
}
