/*
 * Empty BaseDialog subclass; every behavior is inherited unchanged from BaseDialog.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SimplePopupInviteLinkCopiedDialog : BaseDialog 
{
    
}
