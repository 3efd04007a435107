/*
 * Test panel for the toy shop event that grants toys and resets the event. Init must run first,
 * since every other method uses the dialog and event item it stores. Both grant methods parse an
 * input field, call GetNewToy, then hide the panel and refresh the dialog's elements and rewards.
 * GetNewToy records a toy through the event part and copies the received list into the save item.
 * ResetEvent ends the event, clears rewards, received toys and start flags, then closes the
 * dialog.
 */
using Assets.Scripts.Core;
using System;
using System.Collections.Generic;
using TMPro;
using ToyShopEvent;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ToyShopEvent
{
    public class ToyShopCheats : MonoBehaviour
    {
        [SerializeField] private TMP_InputField _toysCountInputField;
        [SerializeField] private TMP_InputField _toyIdInputField;

        private ToyShopDialog _dialog;
        private ToyShopEventItem _eventItem;

        public ToyShopEventItem EventItem => _eventItem;
        public ItemShopEventPart EventPart => EventItem.GetPart<ItemShopEventPart>();

        public RewardProductPart RewardPart => EventItem.GetPart<RewardProductPart>();

        public void GetToyById()
        {
            // Text that is not a number throws here, before any toy is granted.
            int toyID = Convert.ToInt32(_toyIdInputField.text);
            GetNewToy(toyID);
            _dialog.HideCheatsPanel();
            _dialog.UpdateElements();
            _dialog.UpdateRewards();
        }

        public void GetRandomToysCount()
        {
            int toysCount = Convert.ToInt32(_toysCountInputField.text);

            // A count of zero or less grants nothing but still refreshes the dialog; once every
            // toy is received, further passes add nothing.
            for (var i = 0; i < toysCount; i++)
                GetNewToy();

            _dialog.HideCheatsPanel();
            _dialog.UpdateElements();
            _dialog.UpdateRewards();
        }

        public void Init(ToyShopDialog dialog, ToyShopEventItem eventItem)
        {
            _dialog = dialog;
            _eventItem = eventItem;
            _toyIdInputField.text = "0";
            _toysCountInputField.text = "1";
        }

        public void ResetEvent()
        {
            EventItem.EndEvent();
            EventItem.ResetEvent();
            EventItem.GameUIEventPart.UIObject = null;
            EventItem.GetPart<RewardProductPart>().rewards.ForEach(x => x.Received = false);

            ToyShopSaveItem save = EventItem.SaveItem;
            save.receivedToys.Clear();
            MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents.GetOrCreateById(_eventItem.id).rewards
                .Clear();
            EventPart.ClearReceivedToys();
            EventItem.IsStarted = false;
            save.isStarted = false;
            save.isStartedToPlay = false;
            _dialog.Close();
        }

        /// <summary>
        /// Example: with itemsCount 3 and toy 1 received, availableToys is [0, 2], and
        /// Random.Range(0, 2) returns 0 or 1, so toy 0 or 2 is granted. A passed index of zero or
        /// more is used as given, even if already received, while any toy remains.
        /// </summary>
        private void GetNewToy(int index = -1)
        {
            List<int> availableToys = new List<int>();
            for (var i = 0; i < EventPart.itemsCount; i++)
                if (!EventPart.IsReceivedToy(i))
                    availableToys.Add(i);

            if (availableToys.Count > 0)
            {
                index = index >= 0 ? index : availableToys[Random.Range(0, availableToys.Count)];
                EventPart.SaveToy(index);
                ToyShopSaveItem save = EventItem.SaveItem;
                save.receivedToys = new List<int>(EventPart.ReceivedToys);
                _toysCountInputField.text = "1";
            }
        }
    }
}
