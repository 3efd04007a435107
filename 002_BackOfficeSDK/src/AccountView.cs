/*
 * Shows one stored account as a row. SetEmail records the email and displays it, and each of the
 * two buttons raises an event that carries that email. The animator's "Loading" flag and
 * EnableButtons let the owner show progress and lock the row while a request for this account
 * runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    class AccountView : MonoBehaviour
    {
        const string ANIMATOR_PARAMETER_NAME_LOADING = "Loading";

        [SerializeField]
        private Button _selectButton;

        [SerializeField]
        private Button _removeButton;

        [SerializeField]
        private Text _emailTextElement;
        
        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Set only through SetEmail, so until SetEmail is called both click events pass null.
        /// </summary>
        public string Email { get; private set; }

        public event Action<string> AccountSelectButtonClickEvent;
        public event Action<string> AccountRemoveButtonClickEvent;

        void Awake()
        {
            // Listeners are attached once in Awake, so both buttons must already be assigned in
            // the Inspector when the object wakes.
            _selectButton.onClick.AddListener(SelectButtonClick);
            _removeButton.onClick.AddListener(RemoveButtonClick);
        }
        
        public void SetEmail(string email)
        {
            Email = email;
            _emailTextElement.text = email;
        }

        public void StartLoading() 
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, true);
        }

        public void FinishLoading()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, false);
        }

        public void EnableButtons(bool value) 
        {
            _selectButton.interactable = value;
            _removeButton.interactable = value;
        }

        void SelectButtonClick()
        {
            // With no subscriber the click is ignored instead of throwing.
            if(AccountSelectButtonClickEvent != null)
            {
                AccountSelectButtonClickEvent(Email);
            }
        }
        
        void RemoveButtonClick()
        {
            if(AccountRemoveButtonClickEvent != null)
            {
                AccountRemoveButtonClickEvent(Email);
            }
        }
    }
}
