/*
 * Default task-window behaviour, driven by the current match-3 level number. Opening clears
 * selected boosters, may show a scheduled booster FUE, toggles the complexity element and opens a
 * special-event part. Closing restores the game HUD and closes that part. Pressing play closes the
 * window, which runs this close hook, and then asks the scene loader to start match-3.
 */
using System.Collections.Generic;
using Match3Engine;

public class DefaultTaskWindowBehaviour : BaseTaskWindowBehaviour
    {
        /// <summary>
        /// Event part opened in OnWindowOpen; kept so OnWindowClose can close it, then nulled so a
        /// second close does nothing.
        /// </summary>
        private WindowEventPart _eventWindowPart;

        public override string GetTitleText()
        {
            int currLevelNum = GameController.Instance.GetMatch3Level();
            string titleTemplateString = Language.Get( "TasksForLevelWindow.TitleFmt", "Common" );
            // The localized template gets the current level number as its first format argument.
            string levelLabelString = string.Format( titleTemplateString, currLevelNum );
            return levelLabelString;
        }

        public override Dictionary<string, KeyValuePair<int, int>> GetCurrLevelTasks()
        {
            int currLevelNum = GameController.Instance.GetMatch3Level();
            var tasks = LevelLoadController.Instance.GetLevelTasks( currLevelNum );
            return tasks;
        }

        public override void OnWindowOpen( UIMatch3TaskAdvancedWindow w ) {
            if( GameController.HasInstance )
            {
                GameController.Instance.ClearSelectedBoosters();
            }
            CheckForFUE( w );

            int currLevelNum = GameController.Instance.GetMatch3Level();
            int сomplexityCount = LevelLoadController.Instance.GetLevelСomplexity(currLevelNum);

            // The complexity element shows only when the level's complexity count is above zero; a
            // count of zero or below hides it.
            w.SetСomplexityElementVisible(0 < сomplexityCount);

            _eventWindowPart = GameController.Instance.SpecialEvents.TryShowSpecialEventWindow(
                new UISpecialEventParams() {
                    invokerKey = w.nameId
                }
            );
        } 

        public override void OnWindowClose()
        {
            if(UIMainController.Instance.HasWindow("GameUI"))
            {
                var g = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
                if( g != null )
                {
                    g.ShowHUD();
                }
            }
            
            if( _eventWindowPart != null )
            {
                _eventWindowPart.CloseWindow();
                _eventWindowPart = null;
            }
        }

        public override string GetStartButtonText()
        {
            return Language.Get( "TasksForLevelWindow.Play", "Common" );
        }

        public override void OnPlayButtonClick( UIMatch3TaskAdvancedWindow w ) {
            // Going through the window's CloseWindow override runs OnWindowClose first, so the HUD
            // returns and the event part closes before match-3 starts.
            w.CloseWindow();

            SceneLoader.Instance.TryStartMatch3();
        }

        void CheckForFUE( UIMatch3TaskAdvancedWindow w ) {
            // A scheduled booster FUE is cleared before it is shown, so the next open does not
            // show it again; boosters are refreshed afterwards.
            if( GameController.Instance.FUE.IsBoosterFUEScheduled( out string id ) ) {
                GameController.Instance.FUE.ClearScheduledFUE( id );
                var fue = UIMainController.Instance.GetWindow<UIGameFUEWindow>( "GameFUE" );
                fue.OpenWindow();
                fue.LoadFUE( id );
                w.UpdateBoosters();
            }
        }
    }
