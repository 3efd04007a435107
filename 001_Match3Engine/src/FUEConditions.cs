/*
 * Bundles a named entry with its parameters, a SavesData predicate, a SavesData post-action and an
 * optional location that defaults to None.
 */
using System;

public class FUEConditions
{
    public FUEConditions(string fueName, FUEParams fueParams, Predicate<SavesData> condition, Action<SavesData> postAction, FUELocations fueLocations = FUELocations.None )
    {
        FUEName = fueName;
        FUEParams = fueParams;
        Condition = condition;
        PostAction = postAction;
        FUELocation = fueLocations;
    }

    public Predicate<SavesData> Condition { get; private set; }
    public string FUEName { get; private set; }
    public FUEParams FUEParams { get; private set; }
    public Action<SavesData> PostAction { get; private set; }
    public FUELocations FUELocation { get; private set; }

    /// <summary>
    /// The only setter callable from outside; the other properties are fixed at construction.
    /// </summary>
    public void OverrideFUEParams(FUEParams value)
    {
        FUEParams = value;
    }
}
