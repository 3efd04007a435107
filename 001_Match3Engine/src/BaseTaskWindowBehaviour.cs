/*
 * Sets the hooks a pre-level task window calls: title, task list, start-button text, play action,
 * and open and close callbacks that do nothing by default.
 */
using System.Collections.Generic;

public abstract class BaseTaskWindowBehaviour
    {
        public abstract string GetTitleText();
        public abstract Dictionary<string, KeyValuePair<int, int>> GetCurrLevelTasks();

        public abstract string GetStartButtonText();
        public abstract void OnPlayButtonClick( UIMatch3TaskAdvancedWindow w );

        public virtual void OnWindowOpen( UIMatch3TaskAdvancedWindow w ) { }
        public virtual void OnWindowClose() { }
    }
