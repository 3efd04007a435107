/*
 * Game event that runs a delegate once. Without a condition the delegate runs at once on Start;
 * with a condition, a coroutine on the game controller polls it every frame and runs the delegate
 * when it first holds.
 */
using System;
using System.Collections;

public class MakeActionGameEvent : BaseGameEvent
{
    private Action _action;
    private Func<bool> _condition;

    public MakeActionGameEvent(Action action, Func<bool> condition = null, GameEventsPriority priority = GameEventsPriority.Normal) : base(priority)
    {
        _action = action;
        _condition = condition;
    }

    public override string GetName()
    {
        return "MakeActionGameEvent";
    }

    /// <summary>
    /// Reports completion at once, even while a conditional action is still waiting.
    /// </summary>
    public override bool IsCompleted()
    {
        return true;
    }

    public override void Start()
    {
        if (_action != null)
        {
            if (_condition == null)
            {
                _action();
                // Clearing the action makes a later Start do nothing.
                _action = null;
            }
            else
            {
                MonoSingleton<GameController>.Instance.StartCoroutine(ConditionCheck());
            }
        }
    }

    private IEnumerator ConditionCheck()
    {
        while (!_condition())
        {
            yield return 0;
        }
        _action();
        _action = null;
        _condition = null;
    }
}
