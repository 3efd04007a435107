/*
 * A special event's dialog that knows its event by type. It opens as BaseDialogEventDialog does:
 * the first value is the event and the second, when it is one, the opening's parameters, kept in
 * _openParams; other values are left to the dialog, which may read more of them.
 */
public class BaseDialogEventDialog<T> : BaseDialogEventDialog where T : SpecialEventItem
{
    protected new T _specialEvent;

    protected UISpecialEventParams _openParams;

    protected override void OnOpen(params object[] param)
    {
        _openParams = param.Length >= 2 ? param[1] as UISpecialEventParams : null;
        T specialEvent = param.Length >= 1 ? param[0] as T : null;
        if (specialEvent != null)
        {
            OpenWindow(specialEvent, _openParams);
        }

        if (assetReferences != null)
        {
            assetReferences.LoadAssets();
        }
    }

    public override void OpenWindow(SpecialEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        _specialEvent = specialEvent as T;
        base.OpenWindow(specialEvent, parameters);
    }
}
