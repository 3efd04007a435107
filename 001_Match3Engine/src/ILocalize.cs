/// <summary>
/// Implemented by objects that refresh when the language switches.
/// </summary>
public interface ILocalize
{
	void OnLanguageSwitch();
}
