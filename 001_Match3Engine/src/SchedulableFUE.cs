/*
 * Names a FUE, optionally queued, with two caller-supplied conditions evaluated lazily: one
 * decides scheduling, the other showing.
 */
using System;

public class SchedulableFUE
{
	public SchedulableFUE(string fueName, Func<bool> shouldScheduleCondition, Func<bool> shouldLoadCondition, bool useQueue = false)
	{
		this.Name = fueName;
		this._shouldSheduleCondition = shouldScheduleCondition;
		this._shouldLoadCondition = shouldLoadCondition;
		this.UseQueue = useQueue;
	}

	public string Name { get; private set; }
	public bool UseQueue { get; private set; }
	/// <summary>
	/// The delegate runs on every call, so the answer follows current state; a null delegate given
	/// to the constructor throws here.
	/// </summary>
	public bool ShouldScheduleFUE()
	{
		return _shouldSheduleCondition.Invoke();
	}

	/// <summary>
	/// Runs the delegate passed as shouldLoadCondition.
	/// </summary>
	public bool ShouldShowFUE()
	{
		return _shouldLoadCondition.Invoke();
	}



	Func<bool> _shouldSheduleCondition;
	Func<bool> _shouldLoadCondition;
}
