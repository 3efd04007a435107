/*
 * Pre-level popup for a sequence level. On open it lists the current level's tasks and refreshes
 * the booster panel. On play it loads the level and, after a short delay, shows the HUD and the
 * field.
 */
using DG.Tweening;
using Match3Engine;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISeqLevelTasksWindow : UIBaseWindow
{
    [SerializeField] private UIBuyBoostersPanel _buyBoostersPanel;
    
    public TMP_Text LevelNum;
    public RectTransform LevelTasksContainer;
    public GameObject LevelTaskTemplate;

    #region Actions
    public override void OpenWindow ( )
    {
        // The title and task rows are built before base.OpenWindow runs.
        LevelNum.text = string.Format(Language.Get("PopupTitle.LevelSeq", "Match3"), LevelLoadController.Instance.CurrSequenceNum, LevelLoadController.Instance.CurrSequenceLength);
        Dictionary<string , KeyValuePair<int , int>> levelTasks     = LevelLoadController.Instance.GetCurrLevelTasks();
        foreach ( Transform child in LevelTasksContainer )
            Destroy ( child.gameObject );
        // A null task map leaves the list empty.
        if ( levelTasks != null )
        {
            foreach ( KeyValuePair<string , KeyValuePair<int , int>> task in levelTasks )
            {
                var      taskInGO = Instantiate ( LevelTaskTemplate , LevelTasksContainer , false );
                var data = taskInGO.GetComponent<UICollectTaskInfo>();
                data.SetIcon(task.Value.Key);
                // The task key works as a format string, so a count of 10 is inserted as " 10 ".
                data.SetData(string.Format(task.Key, " " + task.Value.Value + " "), task.Value.Value);  
            }
        }
        _buyBoostersPanel.UpdateBoosters();

        base.OpenWindow ( );
    }
    
    public void ButtonCloseAction()
    {
        GameController.Instance.ClearSelectedBoosters();
       GameController.Instance.QuitMatch3Level();
        CloseWindow();
    }
    
    public override void CloseWindow ( )
    {
        base.CloseWindow ( );
    }

    public void ButtonPlayAction()
    {
        LevelLoadController.Instance.LoadCurrLevel();
        base.CloseWindow();
        // StartLevel is called by name after 0.3 seconds, so renaming that method breaks this call
        // without a compile error.
        Invoke("StartLevel", 0.3f);
    }

    void StartLevel()
    {
        HUDController.Instance.ShowHUD ( );
        FieldCamera.Instance.ShowField();
        
        // The daily challenge intro tip shows only in daily challenge mode.
        if (LevelLoadController.Instance.SequenceMode == LevelSequenceMod.DailyChallangeMode)
        {
            GameController.Instance.DailyChallenges.ShowFUE("dc_enter_match3");
        }
    }
    #endregion
}
