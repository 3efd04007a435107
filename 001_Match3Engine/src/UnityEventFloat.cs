/*
 * Serializable UnityEvent with one float argument, so float callbacks can be assigned in Unity.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UnityEventFloat : UnityEvent<float> { }
