/*
 * Declares a dialog that adds nothing to BaseDialog's behavior.
 */
using UnityEngine;

public class InfoDialog : BaseDialog
{
}
