/// <summary>
/// Game event arguments that carry an old and a new value of type T.
/// </summary>
public class ValueChangedArgs<T> : GameEventArgs
{
    public T Old { get; set; }
    public T New { get; set; }
}
