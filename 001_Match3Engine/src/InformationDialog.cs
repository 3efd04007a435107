/*
 * Dialog whose OnOpen override is empty, so open parameters are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationDialog : BaseDialog
{
    protected override void OnOpen(params object[] param)
    {
    }
}
