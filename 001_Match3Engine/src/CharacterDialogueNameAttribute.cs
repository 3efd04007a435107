/// <summary>
/// Marker subclass of StringArrayAttribute; it adds no members of its own.
/// </summary>
public class CharacterDialogueNameAttribute : StringArrayAttribute
{
}
