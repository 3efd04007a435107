/*
 * Keeps an offer's timer up to date: each frame it shows the seconds left that it was given to read.
 */
using System;
using UnityEngine;

namespace TriggerOffers
{
    public class ViewTimerUpdater : MonoBehaviour
    {
        private IViewTimer _timer;

        private Func<int> _secondsLeft;

        public void Run(IViewTimer timer, Func<int> secondsLeft)
        {
            _timer = timer;
            _secondsLeft = secondsLeft;
            Update();
        }

        private void Update()
        {
            if (_timer != null)
                _timer.SetSecondsLeft(_secondsLeft());
        }
    }
}
