/// <summary>
/// An ad provider with a name and an initialized flag. It is set up and torn down by explicit
/// calls, holds advertising units, and returns one by type.
/// </summary>
public interface IAdsProvider
{
    bool Initialized
    {
        get;
    }

    string Name
    {
        get;
    }

    void Initialize();
    
    void Unitialize();

    void OnApplicationPause(bool isPaused);
    
    void Add(Advertising.IAdvertisingUnit unit);

    void Remove(Advertising.IAdvertisingUnit unit);

    TUnit GetUnit<TUnit>() where TUnit : class,Advertising.IAdvertisingUnit;
}
