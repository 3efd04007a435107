/*
 * Empty abstract MonoBehaviour base that MainBootstrapper derives from.
 */
using UICanvasController = UIMainController;

using UnityEngine;

public abstract class BaseBootstrapper : MonoBehaviour
{
	
}
