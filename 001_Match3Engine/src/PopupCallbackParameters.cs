/// <summary>
/// What a closed dialog or popup reports to its close callback: the result and any value it adds.
/// </summary>
public class PopupCallbackParameters
{
    public PopupCallbackType CallbackType;

    public object CustomData;
}
