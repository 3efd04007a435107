/*
 * Behaviour for a level inside a sequence. The title shows the position in the sequence and its
 * length, and tasks come from the loaded current level. Closing clears boosters and quits the
 * match-3 level. Play needs at least one heart; otherwise a more-lives dialog opens and the window
 * reopens when the dialog returns.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SequenceTaskWindowBehaviour : BaseTaskWindowBehaviour
    {
        public override string GetTitleText()
        {
            return string.Format( Language.Get( "PopupTitle.LevelSeq", "Match3" ), Match3Engine.LevelLoadController.Instance.CurrSequenceNum, Match3Engine.LevelLoadController.Instance.CurrSequenceLength );
        }

        public override Dictionary<string, KeyValuePair<int, int>> GetCurrLevelTasks()
        {
            return Match3Engine.LevelLoadController.Instance.GetCurrLevelTasks();
        }

        public override void OnWindowClose() {
            GameController.Instance.ClearSelectedBoosters();
            GameController.Instance.QuitMatch3Level();
        }

        public override string GetStartButtonText()
        {
            return Language.Get( "TasksForLevelWindow.Play", "Common" );
        }
        
        public override void OnPlayButtonClick( UIMatch3TaskAdvancedWindow w ) {
            if( GameController.Instance.GetHearts() >= 1 )
            {
                Match3Engine.LevelLoadController.Instance.LoadCurrLevel();

                // Unity's Invoke calls the window's StartLevelDelayed by name 0.3 seconds after
                // the level is loaded.
                w.Invoke( "StartLevelDelayed", 0.3f );
            }
            else
            {
                // покажем окошко с информацией о том как или получить жизнь или как получить жизни подольше
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("MoreLivesDialog", c => {
                    ReopenWindow( w );
                  });
                // Closes through the base window only, so OnWindowClose does not run and the level
                // is not quit while the dialog is up.
                w.CloseKostylWindow();
            }
        }

        /// <summary>
        /// A subclass overrides this to reopen the window with its own behaviour after the
        /// more-lives dialog.
        /// </summary>
        protected virtual void ReopenWindow( UIMatch3TaskAdvancedWindow w )
        {
            w.OpenWindowSequence();
        }
    }
