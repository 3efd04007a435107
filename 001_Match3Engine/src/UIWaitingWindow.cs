/*
 * Window type that adds no members of its own to UIBaseWindow.
 */
using UnityEngine;

public class UIWaitingWindow : UIBaseWindow
{
}
