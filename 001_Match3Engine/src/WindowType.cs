/*
 * Serializable window kinds, where Default is zero and so the default value.
 */
using System;

[Serializable]
public enum WindowType
{
    Default,
    Event,
    Sequnce,
    TournamentSequence
}
