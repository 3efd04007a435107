using UnityEngine;

/// <summary>
/// This stores state information about the device’s input.
/// </summary>
public abstract class BaseInputController:MonoBehaviour
{
	public bool MovingUp;
	public bool MovingDown;
	public bool MovingRight;
	public bool MovingLeft;
	public bool ZoomIn;
	public bool ZoomOut;			 
}
