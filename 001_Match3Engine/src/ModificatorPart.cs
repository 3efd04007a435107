/*
 * A special event's part that holds its modificator (CurrentModificator, default value 1) and keeps
 * it in the event's own save when that save holds one (IModificatorSaveData); it is put back to
 * its default when the event is reset.
 */
using UnityEngine;

public class ModificatorPart : EventPart
{
	[SerializeField]
	private int _defaultValue = 1;

	private Modificator _modificator;

	public Modificator CurrentModificator
	{
		get
		{
			if (_modificator == null)
			{
				_modificator = new Modificator(_defaultValue);
			}
			return _modificator;
		}
	}

	public override void OnInit()
	{
	}

	public override void ResetEvent()
	{
		CurrentModificator.Reset();
	}

	public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
	{
		IModificatorSaveData data = specialEventSaveItem.universalSave as IModificatorSaveData;
		if (data != null)
		{
			CurrentModificator.Save(data);
		}
	}

	public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
	{
		IModificatorSaveData data = specialEventSaveItem.universalSave as IModificatorSaveData;
		if (data != null)
		{
			CurrentModificator.Load(data);
		}
	}
}
