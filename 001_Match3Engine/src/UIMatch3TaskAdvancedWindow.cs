/*
 * Pre-level window whose title, tasks, booster panel and start button come from a behaviour
 * object. OpenWindow, OpenWindowSequence and OpenWindowTournamentSequence each create a fresh
 * behaviour and pass it to OpenWindowWithBehaviour. That method fills the UI, opens the window and
 * then calls the behaviour's open hook. CloseWindow runs the behaviour's close hook first, while
 * CloseKostylWindow and StartLevel close the base window without it.
 */
using Match3Engine;
using TMPro;
using UnityEngine;

public class UIMatch3TaskAdvancedWindow : UIPreLevelWindow {
    /// <summary>
    /// Replaced on each open and used by CloseWindow and StartLevel; null until the first open,
    /// which CloseWindow checks.
    /// </summary>
    BaseTaskWindowBehaviour _currentBehaviour;

    public BaseTaskWindowBehaviour CurrentBehaviour { get { return _currentBehaviour; } }

    [SerializeField] TMP_Text _titleTextElement;
    [SerializeField] RectTransform _levelTasksContainer;
    [SerializeField] GameObject _levelTaskTemplate;

    [SerializeField] TMP_Text _startButtonTextElement;


    public TMP_Text TitleTextElement {
        set { _titleTextElement = value; }
    }
    #region Methods

    // LifeCycle
    #region Methods

    void OpenWindowWithBehaviour( BaseTaskWindowBehaviour behaviour ) {
        if( GameController.HasInstance ) {
            GameController.Instance.ClearSelectedBoosters();
        }
        _currentBehaviour = behaviour;
        // In infinity mode the title is emptied and the infinity icon is shown instead of the
        // behaviour's title.
        if( LevelLoadController.Instance.SequenceMode == LevelSequenceMod.InfinityMode ) {
            _titleTextElement.text = string.Empty;
            _infinityIcon.SetActive( true );
        }
        else {
            _titleTextElement.text = _currentBehaviour.GetTitleText();
            _infinityIcon.SetActive( false );
        }

        // clear prev tasks and init new
        var tasks = _currentBehaviour.GetCurrLevelTasks();
        // Old task rows are destroyed so that reopening does not stack new rows on top of old
        // ones.
        foreach (Transform t in _levelTasksContainer) {
            Destroy( t.gameObject );
        }

        if (tasks != null) {
            // Each key is a format string, Value.Key picks the icon and Value.Value is the count.
            // A count of 5 goes into the key's first placeholder as " 5 ". A null dictionary
            // leaves the container empty.
            foreach (var v in tasks) {
                var go = Instantiate( _levelTaskTemplate, _levelTasksContainer, false );
                var info = go.GetComponent<UICollectTaskInfo>();
                info.SetIcon( v.Value.Key );
                info.SetData( string.Format( v.Key, " " + v.Value.Value + " " ), v.Value.Value );
            }
        }

        // setup boosters
        _buyBoostersPanel.UpdateBoosters();

        // setup bottom buttons
        _startButtonTextElement.text = behaviour.GetStartButtonText();

        // The base window opens before the behaviour's hook, so anything that hook opens, such as
        // a FUE window or an event part, comes after it.
        base.OpenWindow();
        _currentBehaviour.OnWindowOpen( this );
    }

    /// <summary>
    /// Called by name through Unity's Invoke from the sequence behaviour's play action.
    /// </summary>
    void StartLevelDelayed() {
        HUDController.Instance.ShowHUD();
        FieldCamera.Instance.ShowField();
        if( LevelLoadController.Instance.SequenceMode == LevelSequenceMod.DailyChallangeMode ) {
            GameController.Instance.DailyChallenges.ShowFUE( "dc_enter_match3" );
        }
    }

    #endregion

    // Main Menu Override
    #region Methods
    public override void OpenWindow() {
        OpenWindowWithBehaviour( new DefaultTaskWindowBehaviour() );

        UpdateFUE();
    }

    public override void CloseWindow() {
        if (_currentBehaviour != null) {
            _currentBehaviour.OnWindowClose();
        }
        base.CloseWindow();
    }

    public void CloseKostylWindow() {
        base.CloseWindow();
    }

    public override void ReceiveUIEvents( UIEventsArgs args )
    {
        var evType = args.eventType;
        switch( evType )
        {
            case UIEventType.BoostersUpdated:
                _buyBoostersPanel.UpdateBoosters();
                break;
        }
    }
    #endregion

    // Main Button Events
    #region Methods
    public void OpenWindowSequence()
    {
        OpenWindowWithBehaviour( new SequenceTaskWindowBehaviour() );
    }

    public void OpenWindowTournamentSequence()
    {
        OpenWindowWithBehaviour( new TournamentSequenceTaskWindowBehaviour() );
    }

    public void OnBoosterButtonClick( BoosterType type, bool buy = false )
    {
        _buyBoostersPanel.OnBoosterButtonClick( type, buy );
    }
    public void StartLevel()
    {
        if( ManagerLocator.Get<IDialogManager>().IsDialogueOpened( "JournalDialog" ) )
        {
            ManagerLocator.Get<IDialogManager>().Close<JournalDialog>();
        }
        _currentBehaviour.OnPlayButtonClick( this );
        // The base close skips the behaviour's close hook, so a sequence behaviour does not quit
        // the level its play action just loaded.
        base.CloseWindow();
    }

    #endregion

    // Helpers
    #region Methods
    public UIBoosterElement GetBoosterElement( BoosterType type ) {
        return _buyBoostersPanel.GetBoosterElementByType( type );
    }

    public void UpdateBoosters() {
        _buyBoostersPanel.UpdateBoosters();
    }

    public void SetСomplexityElementVisible(bool visible)
    {
        _complexityStarElement.SetActive(visible);
    }

    void UpdateFUE() {
        GameController.Instance.FUE.TryShowFUEConditionsByName( "dc_levelStar" );
    }

    #endregion

    #endregion
}
