/*
 * One animal of a scene that the animals' controller (AnimalsController) sends out: its name and kind, its
 * speed, the way it goes (a start point and the waypoints, each with its pause) and, for a bird, the weighted
 * movement types it picks from between waypoints; the delay before it is sent out, again after it left.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AnimalData
{
	public string animalName;

	public AnimalType animalType;

	public float speed;

	public Way way;

	public List<MovementSet> movementSets = new List<MovementSet>();

	public MinMaxValue delay;
}
