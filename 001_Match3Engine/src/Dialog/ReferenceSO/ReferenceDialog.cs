/*
 * Fixes the referenced type to BaseDialog, so DialogDataBase can hold different reference kinds in
 * one list.
 */
using UnityEngine;
namespace Dialog.ReferenceSO
{
    public abstract class ReferenceDialog : BaseReference<BaseDialog>
    {
    }
}
