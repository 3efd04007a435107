/*
 * Asset listing dialog references by their asset names. GetWindow finds the matching reference,
 * resolves its prefab and returns a fresh instance cast to the requested dialog type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dialog.ReferenceSO;

[CreateAssetMenu(fileName = NAME, menuName = "Scriptable Objects/References/DialogDataBase")]
public class DialogDataBase : ScriptableObject
{
    public const string NAME = "DialogDataBase";

    [Expanded(true)]
    public List<ReferenceDialog> dialogs;

    public T GetWindow<T>(string name) where T : BaseDialog
    {
        // The first match wins and null entries are skipped. A missing name, a null source, or an
        // instance that is not T all give null.
        var reference = dialogs.Find(res => res != null && res.name.Equals(name));
        var dialogTemp = reference != null ? reference.GetSource() : null;
        if (dialogTemp == null)
        {
            return null;
        }
        else
        {
            return Instantiate(dialogTemp) as T;
        }
    }
}
