using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cutscene;
using UnityEngine;
using Assets.Scripts.Core;

[CreateAssetMenu(menuName = "SpecialEvent/SpecialEventItem")]
public class SpecialEventItem : EventItem
{
    [HideInInspector]
    public List<EventPart> parts = new List<EventPart>();

    [HideInInspector]
    public List<ConditionNode> conditions = new List<ConditionNode>();

    [HideInInspector]
    public List<ConditionNode> conditionsOr = new List<ConditionNode>();

    public bool uiFromBundle;

    public string infoPopupName;

    [SerializeField]
    protected bool _forceStart;

    private List<ConditionNode> m_Conditions;

    private List<ConditionNode> m_ConditionsOR;

    public List<ConditionNode> Conditions
    {
        get
        {
            if (m_Conditions == null)
            {
                m_Conditions = new List<ConditionNode>();
                for (int i = 0; i < conditions.Count; i++)
                {
                    m_Conditions.Add(conditions[i]);
                }
            }

            return m_Conditions;
        }
    }
    public List<ConditionNode> ConditionsOR
    {
        get
        {
            if (m_ConditionsOR == null)
            {
                m_ConditionsOR = new List<ConditionNode>();
                for (int i = 0; i < conditionsOr.Count; i++)
                {
                    m_ConditionsOR.Add(conditionsOr[i]);
                }
            }

            return m_ConditionsOR;
        }
    }

    public override void Init()
    {
        if (Inited) 
            return;

        base.Init();

        m_Conditions = null;

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].Init(this);
        }
    }
    
    public override bool HasPart<T>()
    {
        return parts.Find(x => x is T) != null;
    }

    public override T GetPart<T>()
    {
        return parts.Find(x => x is T) as T;
    }

    public override T GetPart<T>(System.Predicate<T> predicate)
    {
        return parts.Find(x => x is T && predicate != null && predicate(x as T)) as T;
    }
    
    public override List<T> GetParts<T>()
    {
        return parts.FindAll(x => x is T).Select(x => x as T).ToList();
    }
    
    public override List<T> GetParts<T>(System.Predicate<T> predicate)
    {
        return parts.FindAll(x => x is T && (predicate == null || (predicate != null && predicate(x as T)))).Select(x => x as T)
            .ToList();
    }

    public override bool IsFueCompleted()
    {
        return parts.All(x => x.IsFueCompleted());
    }

    protected override void OnStartEvent()
    {
        base.OnStartEvent();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].StartEvent();
        }
    }

    public override void ContinueEvent()
    {
        base.ContinueEvent();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].ContinueEvent();
        }
    }

    public override void UpdateEvent()
    {
        base.UpdateEvent();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].UpdateEvent();
        }
    }

    public override void EndEvent()
    {
        base.EndEvent();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].EndEvent();
        }
    }

    public override void ResetEvent()
    {
        base.ResetEvent();

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].ResetEvent();
        }
    }

    public override void OnGameEvent(GameEventArgs args)
    {
        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].OnGameEvent(args);
        }
        switch (args.eventType)
        {
            case GameEventType.SpecialEventsUpdated:
                OnSpecialEventsUpdated();
                break;
            default:
                break;
        }
    }
    
    public T GetCondition<T>() where T : ConditionNode
    {
        return conditions.Find(x => x is T) as T;
    }

    public override bool IsAvailable()
    {
        return base.IsAvailable() && PassConditions();
    }

    public bool PassConditions()
    {
        if (Conditions.Count == 0 && ConditionsOR.Count == 0)
        {
            return true;
        }

        Conditions.ForEach(x => x.Update());
        ConditionsOR.ForEach(x => x.Update());

        var result = Conditions.All(x => x.GetState());
        var resultOr = ConditionsOR.Count == 0 ? true : ConditionsOR.Any(x => x.GetState());

        return result && resultOr;
    }

    public bool IsAvailableConditionsOnly()
    {
        Conditions.ForEach(x => x.Update());
        return Conditions.All(x => x.GetState());
    }

    public override void UpdateData(SpecialEventSaveItem eventItem)
    {
        base.UpdateData(eventItem);

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].UpdateData(eventItem);
        }
    }

    public override void ApplyData(SpecialEventSaveItem eventItem)
    {
        base.ApplyData(eventItem);

        for (int i = 0; i < parts.Count; i++)
        {
            parts[i].ApplyData(eventItem);
        }
    }

    public override void ShowNotificationItem()
    {
    }

    public virtual string GetDialogName()
    {
        return popupName;
    }

    /// <summary>
    /// The event's dialog (GetDialogName) while it is open, else null.
    /// </summary>
    public BaseDialog GetEventDialog()
    {
        BaseDialog dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(GetDialogName());
        return dialog != null && dialog.IsOpened ? dialog : null;
    }

    public virtual BaseDialog GetSpecialEventPopup()
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(popupName, null, this);
        BaseDialog dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(popupName);
        return dialog;
    }

    public virtual void OnIconClick()
    {
        ShowPopup(false, null, true);
    }

    /// <summary>
    /// Opens the event's popup, told whether it opened by itself (auto), in the dialogs' queue or at
    /// once; onClose when it closes.
    /// </summary>
    public void ShowPopup(bool auto, System.Action<PopupCallbackParameters> onClose, bool inQueue)
    {
        var parameters = new UISpecialEventParams { auto = auto };
        if (inQueue)
        {
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(popupName, onClose, this, parameters);
        }
        else
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(popupName, onClose, this, parameters);
        }
    }

    public override void ShowPopup()
    {
        ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(popupName, null, this);
    }

    public override void ShowPopupImmediately()
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(popupName, null, this);
    }

    public void ShowInQueue()
    {
        ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(popupName, null, this);
    }

    public virtual bool IsFirstStart()
    {
        return true;
    }

    private void OnSpecialEventsUpdated()
    {
        if (_forceStart&& IsAvailable())
        {
            var eventItem = StorageController.Instance.SavesData.SpecialEvents.GetOrCreateById(id);
            eventItem.isStarted = false;
            StartEvent();
        }
    }
}
