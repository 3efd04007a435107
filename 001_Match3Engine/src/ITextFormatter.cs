/// <summary>
/// Formats a string from a variable list of arguments.
/// </summary>
public interface ITextFormatter
{
    string Format(params object[] args);
}
