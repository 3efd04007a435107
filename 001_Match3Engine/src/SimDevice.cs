/*
 * Simulated device choices, where None is zero and therefore the default.
 */
using UnityEngine;

public enum SimDevice {
	None = 0,
	IPhoneX,
	IPhoneXsMax,
	GooglePixel3XL
}
