/*
 * Dialog type with no members of its own, so it behaves exactly like BaseDialog.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LivesFullDialog : BaseDialog
{
	#region Fields
	#endregion

	#region Constructors
	#endregion

	#region Members
	#endregion
}
