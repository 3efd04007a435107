/*
 * Command that runs a stored delegate on Execute and does nothing when the delegate is null.
 */
using System;

public class InvokeActionCommand : ICommand
{
    private Action _action;

    public InvokeActionCommand(Action action)
    {
        _action = action;
    }

    public void Execute()
    {
        _action?.Invoke();
    }
}
