/*
 * Sways a transform along one axis with a damped sine wave. StartMove resets the clock and the
 * counters and flips the moving flag. While that flag is set, Update calls Oscillation to get the
 * next value and writes it into the local x or y, negated for Left and Bottom. Oscillation clears
 * the flag once small frame-to-frame changes have piled up past maxMVTimes.
 */
using Match3Engine;
using UnityEngine;

public class OscillatingMove : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Амплитуда. Модуль максимального отклонения тела от положения равновесия. Чем больше амплитуда, тем сильнее будет изменятся переменная.")]
	private float amplitude = 1f;

	[SerializeField]
	[Tooltip("Коэффициент затухания. Чем больше коэффициент, тем быстрее затухнут колебания.")]
	private float decay = 0.4f;

	[SerializeField]
	[Tooltip("Частота колебания. Чем больше частота колебания, тем чаще колеблется, кто бы мог подумать только. На графике частота равна трём (3).")]
	private float frequence = 1.5f;

	[SerializeField]
	[Tooltip("Минимальная допустимая разница между двумя кадрами. Это первый параметр (ниже второй), который не даёт циклу быть бесконечным. Не рекомендуется ставить ноль.")]
	private float minVelocity = 0.2f;

	[SerializeField]
	[Tooltip("Максимальное количество регистрации разницы меньше minVelocity. Чем больше число, тем меньше шанс, что колебания остановятся до значительного затухания, например, на пиках колебаний (самая верхняя граница по модулю).")]
	private int maxMVTimes = 60;

	[SerializeField]
	[Tooltip("Счетчик регистраций разницы меньше minVelocity")]
	private int mvt;

	[SerializeField]
	private Side moveSide;

	private bool _canMove;

	private float _startTime;

	private float _t;

	private float _oscillatingVar;

	private Transform _tr;

	public void StartMove(Side side)
	{
		this._tr = base.transform;
		this.moveSide = side;
		this._startTime = Time.time;
		this._t = 0f;
		this._oscillatingVar = 0f;
		this.mvt = 0;
		// This is a toggle, not a set: calling StartMove while the wobble is running stops it.
		this._canMove = !this._canMove;
	}

	private void Update()
	{
		if (this._canMove)
		{
			this.Oscillation();
			switch (this.moveSide)
			{
			case Side.Right:
				// The other axis keeps its current value and z is always reset to 0.
				this._tr.localPosition = new Vector3(this._oscillatingVar, this._tr.localPosition.y, 0f);
				break;
			case Side.Left:
				this._tr.localPosition = new Vector3(-this._oscillatingVar, this._tr.localPosition.y, 0f);
				break;
			case Side.Top:
				this._tr.localPosition = new Vector3(this._tr.localPosition.x, this._oscillatingVar, 0f);
				break;
			case Side.Bottom:
				this._tr.localPosition = new Vector3(this._tr.localPosition.x, -this._oscillatingVar, 0f);
				break;
			}
		}
	}

	private void Oscillation()
	{
		// Holds the previous frame's value so that the per-frame change can be measured.
		float oscillatingVar = this._oscillatingVar;
		this._t += Time.deltaTime;
		// Computes amplitude·sin(2π·frequence·t)/e^(decay·t). With the defaults at t = 1/6 s,
		// sin(π/2) = 1 and e^0.0667 ≈ 1.069, so the value is about 0.935.
		this._oscillatingVar = this.amplitude * Mathf.Sin(this._t * this.frequence * 3.14159274f * 2f) / Mathf.Exp(this._t * this.decay);
		// mvt counts small changes over the whole run, not in a row, and resets only in StartMove.
		// With the default 60, the 62nd small step stops the motion. The threshold is compared per
		// frame, so the frame rate affects when it stops.
		if (Mathf.Abs(this._oscillatingVar - oscillatingVar) < this.minVelocity && this.mvt > this.maxMVTimes)
		{
			this._canMove = false;
		}
		else if (Mathf.Abs(this._oscillatingVar - oscillatingVar) < this.minVelocity)
		{
			this.mvt++;
		}
	}
}
