/// <summary>
/// Internal board whose text can be set and read back.
/// </summary>
internal interface IBoard
{
    void SetText(string str);
    string GetText();
}
