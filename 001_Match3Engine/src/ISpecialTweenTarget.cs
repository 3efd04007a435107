/*
 * What a building animation's per-frame action works on (a cached building object); the action
 * casts it back to the type it knows.
 */
public interface ISpecialTweenTarget
{
}
