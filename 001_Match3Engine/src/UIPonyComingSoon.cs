/*
 * Window with no behaviour of its own beyond the base window class.
 */
using UnityEngine;

public class UIPonyComingSoon : UIBaseWindow
{
}
