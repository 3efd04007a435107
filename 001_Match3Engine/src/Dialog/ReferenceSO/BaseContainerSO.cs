using System.Collections.Generic;
using UnityEngine;

namespace Dialog.ReferenceSO
{
    /// <summary>
    /// The dialog databases that dialogs are made from: the one shipped with the game, then those of
    /// the asset bundles once they are added. GetDialog makes the dialog from the first database
    /// that names it.
    /// </summary>
    [CreateAssetMenu(menuName = Constants.CREATE_ASSET_MENU + "BaseContainerSO")]
    public class BaseContainerSO : ScriptableObject
    {
        public DialogDataBase resourcesDatabase;
        public BundlesContainerSO bundlesContainer;

        private readonly List<DialogDataBase> _databases = new List<DialogDataBase>();

        public void InitList()
        {
            _databases.Clear();
            if (resourcesDatabase != null)
            {
                _databases.Add(resourcesDatabase);
            }
        }

        public void AddBundleDialogs()
        {
            if (bundlesContainer == null)
            {
                return;
            }

            foreach (var database in bundlesContainer.ListDatabases)
            {
                var source = database != null ? database.GetSource() : null;
                if (source != null && !_databases.Contains(source))
                {
                    _databases.Add(source);
                }
            }
        }

        public T GetDialog<T>(string idDialog) where T : BaseDialog
        {
            foreach (var database in _databases)
            {
                var dialog = database.GetWindow<T>(idDialog);
                if (dialog != null)
                {
                    return dialog;
                }
            }

            return null;
        }
    }
}
