/*
 * Shows saved account emails as pooled rows and turns clicks on those rows and on the connect
 * button into events that carry the email. Rows come from a pool whose factory wires each new
 * row's select and remove events once, at creation. Open frees all rows, so the caller adds them
 * again through AddSavedAccount. While one account loads, every button is disabled except that
 * row's own buttons, and FinishAccountLoading turns them all back on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class AccountSelectionWindow : Window, IAccountSelectionWindow
    {
        [SerializeField] private Button _connectAccountButton;
        [SerializeField] private AccountView _viewAccountPrefab;
        [SerializeField] private Transform _viewAccountContainer;

        /// <summary>
        /// Rows are reused across Open calls instead of being destroyed, so a row's event wiring is
        /// never repeated.
        /// </summary>
        private ObjectPool<AccountView> _viewAccountPool;

        public event Action<string> SelectAccountButtonClickEvent;
        public event Action<string> RemoveAccountButtonClickEvent;
        public event Action ConnectAccountButtonClickEvent;

        private void Awake()
        {
            // The factory receives the parent transform that GetFreeOrCreateNew is given, here
            // always the account container.
            _viewAccountPool = new ObjectPool<AccountView>(CreateViewAccount);
            _connectAccountButton.onClick.AddListener(ConnectAccountButtonClick);
        }

        public override void Open()
        {
            base.Open();
            // Frees the rows from the previous showing, so the list starts empty until accounts
            // are added again.
            _viewAccountPool.FreeAll();
            EnableButtons(true);
        }

        void IAccountSelectionWindow.AddSavedAccount(string email)
        {
            var viewAccount = _viewAccountPool.GetFreeOrCreateNew(_viewAccountContainer);
            viewAccount.SetEmail(email);
        }

        void IAccountSelectionWindow.RemoveSavedAccount(string email)
        {
            // The row is looked up by exact email, and nothing happens when no active row matches.
            var viewAccount = GetViewAccount(email);
            if (viewAccount != null)
                _viewAccountPool.FreeObject(viewAccount);
        }

        void IAccountSelectionWindow.StartAccountLoading(string email)
        {
            var viewAccount = GetViewAccount(email);
            viewAccount.StartLoading();
            EnableButtons(false);
            // This must follow the blanket disable above; in the reverse order, the loading row
            // would be locked as well.
            viewAccount.EnableButtons(true);
        }

        void IAccountSelectionWindow.FinishAccountLoading(string email)
        {
            var viewAccount = GetViewAccount(email);
            viewAccount.FinishLoading();
            EnableButtons(true);
        }

        private AccountView CreateViewAccount(Transform parent)
        {
            var viewAccount = Instantiate(_viewAccountPrefab, parent, false);
            viewAccount.AccountSelectButtonClickEvent += SelectAccountButtonClick;
            viewAccount.AccountRemoveButtonClickEvent += RemoveAccountButtonClick;
            return viewAccount;
        }

        private AccountView GetViewAccount(string email)
        {
            // Matches by exact string equality on the row's stored email and returns the first
            // matching row from the pool.
            return _viewAccountPool.FindActiveObject(a => a.Email == email);
        }

        private void SelectAccountButtonClick(string email)
        {
            SelectAccountButtonClickEvent?.Invoke(email);
        }

        private void RemoveAccountButtonClick(string email)
        {
            RemoveAccountButtonClickEvent?.Invoke(email);
        }

        private void ConnectAccountButtonClick()
        {
            ConnectAccountButtonClickEvent?.Invoke();
        }

        private void EnableButtons(bool value)
        {
            _connectAccountButton.interactable = value;
            // Applies the value to the connect button and to every row the pool returns.
            foreach (var viewAccount in _viewAccountPool.GetAll()) viewAccount.EnableButtons(value);
        }
    }
}
