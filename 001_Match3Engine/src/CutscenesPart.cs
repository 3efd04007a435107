/*
 * An event's cutscenes by level (a battle pass reward's index, or the rewards' count once all are
 * taken): each plays once a session, as the cutscene dialog (CutSceneDialog) with its quest; the caller
 * goes on when it closes, or at once when none waits.
 */
using System;
using System.Collections.Generic;

public class CutscenesPart : EventPart
{
    [Serializable]
    public class CutSceneData
    {
        public int level;
        public string questId;
        [NonSerialized] public bool Viewed;
    }

    public List<CutSceneData> cutScenesData = new List<CutSceneData>();

    public override void OnInit()
    {
    }

    public void PlayCutScene(int level, Action onClose = null)
    {
        var data = cutScenesData.Find(x => x.level == level && !x.Viewed);
        if (data == null)
        {
            onClose?.Invoke();
            return;
        }
        data.Viewed = true;
        ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("CutSceneDialog", x => onClose?.Invoke(), data.questId);
    }
}
