/*
 * Flies a bird (BirdMovementAI sets how): toward its first waypoint straight (Linear) or waving up and down
 * (Sinusoidal) at its speed, facing its way; in a spiral (isSpiralMovement set by the AI) it winds down around
 * the point where the spiral began and clears isSpiralMovement when it has landed. None, or a finished
 * movement, holds it still.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BirdMovement : MonoBehaviour
{
	private const float WaveFrequency = 3f;

	private const float WaveHeight = 1f;

	private const float SpiralRadius = 2f;

	private const float SpiralDuration = 2f;

	private const float SpiralTurnSpeed = 2f * Mathf.PI;

	[NonSerialized]
	public Transform birdTransform;

	public List<WayPoint> wayPoints = new List<WayPoint>();

	public AnimalMovementType movementType;

	public bool isMovementFinished;

	public bool isSpiralMovement;

	public float speed;

	private bool _spiralStarted;

	private Vector3 _spiralCentre;

	private float _spiralTime;

	private float _waveTime;

	private void Awake()
	{
		birdTransform = transform;
	}

	private void Update()
	{
		if (isMovementFinished || wayPoints.Count == 0)
		{
			return;
		}
		if (movementType == AnimalMovementType.Spiral && isSpiralMovement)
		{
			Spiral();
			return;
		}
		_spiralStarted = false;
		if (movementType != AnimalMovementType.Linear && movementType != AnimalMovementType.Sinusoidal)
		{
			return;
		}
		Vector3 target = wayPoints[0].wayPoint;
		Vector3 position = Vector3.MoveTowards(birdTransform.position, target, speed * Time.deltaTime);
		if (movementType == AnimalMovementType.Sinusoidal)
		{
			_waveTime += Time.deltaTime;
			position.y += Mathf.Sin(_waveTime * WaveFrequency) * WaveHeight * Time.deltaTime;
		}
		Vector3 direction = target - birdTransform.position;
		if (direction.sqrMagnitude > 0f)
		{
			birdTransform.rotation = Quaternion.LookRotation(direction);
		}
		birdTransform.position = position;
	}

	private void Spiral()
	{
		if (!_spiralStarted)
		{
			_spiralStarted = true;
			_spiralTime = 0f;
			_spiralCentre = birdTransform.position - new Vector3(SpiralRadius, 0f, 0f);
		}
		_spiralTime = Mathf.Min(_spiralTime + Time.deltaTime, SpiralDuration);
		float angle = _spiralTime * SpiralTurnSpeed;
		float radius = SpiralRadius * (1f - _spiralTime / SpiralDuration);
		birdTransform.position = _spiralCentre + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;
		if (_spiralTime >= SpiralDuration)
		{
			isSpiralMovement = false;
			_spiralStarted = false;
		}
	}
}
