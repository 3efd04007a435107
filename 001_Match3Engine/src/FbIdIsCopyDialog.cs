/*
 * Dialog that closes itself two seconds after opening through a coroutine; the isActive flag makes
 * the first Close really close it, while a later Close stops the coroutine instead.
 */
using System.Collections;
using UnityEngine;

public class FbIdIsCopyDialog : BaseDialog
{
    protected override void OnOpen(params object[] param)
    {
        isActive = true;
        current = HideDialog(2f);
        StartCoroutine(current);
    }

    public IEnumerator HideDialog(float time)
    {
        if (isActive)
        {
            // Loops so that, after closing, the next two-second wait calls Close again, which now
            // stops this coroutine.
            while (true)
            {
                yield return new WaitForSeconds(time);
                Close();
            }
        }
    }

    public override void Close()
    {
        if (isActive)
        {
            isActive = false;
            base.Close();
        }
        else
        {
            StopCoroutine(current);
        }
    }

    private IEnumerator current;
    private bool isActive;

}
