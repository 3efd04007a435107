/// <summary>
/// Manager for a single currency; GetCurrent reports which CrossCurrency it handles.
/// </summary>
public interface ICurrency : IBaseManager 
{
    CrossCurrency GetCurrent();
    void AddCurrency(int value);
    int GetCurrency();
    void SetActiveCurrency(bool status);
    bool IsAvailable();
    void TakeCurrency(int value);
    bool TrySpentCurrency(int value);
}
