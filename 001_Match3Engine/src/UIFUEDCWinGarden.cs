/*
 * Rich first-use object that adds nothing to its base class's behavior.
 */
using UnityEngine;
using DG.Tweening;

public class UIFUEDCWinGarden : UIRichFUEObject
{

}
