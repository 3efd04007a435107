/*
 * UISpecialEventIcon subclass adding no members, so it behaves exactly like its base.
 */
using UnityEngine;
using DG.Tweening;

public class UILabradorValentinesDayEventIcon : UISpecialEventIcon
{

}
