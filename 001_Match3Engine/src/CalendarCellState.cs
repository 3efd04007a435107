/*
 * Names the display states of a calendar cell: default, with priority, or past.
 */
#pragma warning disable 0649

public enum CalendarCellState
{
    Default,
    WithPriority,
    Past
}
