/*
 * Shows the level's task list with a character animation. Opening starts the animation and plays
 * the open sound 0.4 s later. Once the window reaches the Opened state a greeting plays, and
 * reaching Closed tells the HUD the panel is gone. SetData rebuilds the rows from a dictionary,
 * and a tap asks the HUD to hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class UITaskPanelWindow : UIBaseWindow {
    public Transform LevelTasks;
    public GameObject TaskInfoTemplate;
    
    [SerializeField] private SkeletonGraphic _characterSpine;
    [SerializeField] private string _animName;

    public override void OpenWindow() {
        base.OpenWindow();
        // Track 0, not looped, so the animation plays once per opening.
        _characterSpine.AnimationState.SetAnimation(0, _animName, false);
        
        // Delayed by 0.4 s through InvokeHelper so the open sound follows the start of the
        // animation.
        InvokeHelper.Invoke(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.DefaultWindowOpen);
        }, 0.4f);
    }

    public override void CloseWindow() {
        base.CloseWindow();
        MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.DefaultWindowClose);
    }

    public override void OnWindowStateChanged() {
        base.OnWindowStateChanged();
        if (CurrentState == WindowState.Opened) {
            MonoSingleton<AudioManager>.Instance.PlayDefaultUISound(AudioClipType.GirlHey);
        } else if (CurrentState == WindowState.Closed) {
            MonoSingleton<HUDController>.Instance.OnTaskPanelClosed();
        }
    }

    public void SetData(Dictionary<string, KeyValuePair<int, int>> desc) {
        // A null dictionary leaves the previous rows in place.
        if (desc == null) {
            return;
        }

        foreach (Transform child in LevelTasks) {
            Destroy(child.gameObject);
        }

        foreach (var val in desc) {
            var go = Instantiate(TaskInfoTemplate, LevelTasks, false);
            var info = go.GetComponent<UICollectTaskInfo>();
            info.SetIcon(val.Value.Key);
            // The key is a format string whose {0} receives the count padded with spaces, and the
            // value's Key is the icon id. For example, key "Collect{0}gems" with value (3, 10)
            // gives icon 3 and the text "Collect 10 gems".
            info.SetData(string.Format(val.Key, " " + val.Value.Value + " "), val.Value.Value);
        }
    }

    public void OnTapAction() {
        MonoSingleton<HUDController>.Instance.HideTaskPanel();
    }
}
