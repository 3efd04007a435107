/*
 * Tournament version of the sequence behaviour. It adds a special-event part keyed by the window's
 * id plus "_Tournament" and closes that part on close or on play. After the more-lives dialog it
 * reopens the window in tournament mode.
 */
using UnityEngine;

public class TournamentSequenceTaskWindowBehaviour : SequenceTaskWindowBehaviour
    {
        private WindowEventPart _eventWindowPart;

        public override void OnWindowOpen( UIMatch3TaskAdvancedWindow w )
        {
            // The sequence behaviour has no OnWindowOpen, so this calls the base class's empty
            // hook.
            base.OnWindowOpen( w );
            _eventWindowPart = GameController.Instance.SpecialEvents.TryShowSpecialEventWindow(
                new UISpecialEventParams()
                {
                    invokerKey = w.nameId + "_Tournament"
                }
            );
        }

        public override void OnWindowClose()
        {
            // Boosters are cleared and the level quit before the event part closes.
            base.OnWindowClose();

            if( _eventWindowPart != null )
            {
                _eventWindowPart.CloseWindow();
                _eventWindowPart = null;
            }
        }

        public override void OnPlayButtonClick( UIMatch3TaskAdvancedWindow w )
        {
            base.OnPlayButtonClick( w );
            
            if( _eventWindowPart != null )
            {
                _eventWindowPart.CloseWindow();
                _eventWindowPart = null;
            }
        }

        protected override void ReopenWindow( UIMatch3TaskAdvancedWindow w )
        {
            w.OpenWindowTournamentSequence();
        }
    }
