/*
 * Sets the inherited movement and zoom flags from the arrow keys and the scroll wheel on each
 * physics step.
 */
using UnityEngine;

/// <summary>
/// Keyboards interaction controller.
/// </summary>
public class KeyboardInputController:BaseInputController
{
	void FixedUpdate()
	{
		MovingDown = 	Input.GetKey (KeyCode.DownArrow);
		MovingUp = 		Input.GetKey(KeyCode.UpArrow);
		MovingRight =	Input.GetKey (KeyCode.RightArrow);
		MovingLeft	=	Input.GetKey(KeyCode.LeftArrow);
		// A positive scroll sets ZoomIn, a negative one sets ZoomOut, and zero clears both.
		ZoomIn		=	Input.GetAxis("Mouse ScrollWheel") > 0f;
		ZoomOut		=	Input.GetAxis("Mouse ScrollWheel") < 0f;
	}
}
