/*
 * Spins the object about its local up axis at speed degrees per second, once per physics step.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public float speed;
	private void FixedUpdate()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
	}
}
