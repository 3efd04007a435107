/*
 * Marks a cutscene action's field that names a character's dialogue sprite (an inspector picker's
 * list of names, as CharacterDialogueNameAttribute marks a dialogue object's name).
 */
public class CharacterSpriteNameAttribute : StringArrayAttribute
{
}
