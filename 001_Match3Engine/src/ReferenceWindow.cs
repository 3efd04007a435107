/*
 * A reference to a window kept as an asset, by its name: GetSource gives the window (PopupDatabase
 * finds a window's reference by name). The windows' counterpart of Dialog.ReferenceSO.ReferenceDialog.
 */
using Dialog.ReferenceSO;

namespace ReferenceSO
{
    public abstract class ReferenceWindow : BaseReference<UIBaseWindow>
    {
    }
}
