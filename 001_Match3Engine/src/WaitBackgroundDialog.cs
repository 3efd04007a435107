/*
 * Dialog class with an empty body; everything comes from BaseDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitBackgroundDialog : BaseDialog
{

}
