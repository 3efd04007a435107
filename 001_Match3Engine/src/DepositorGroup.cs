/// <summary>
/// Ranks players by deposits, from non-depositor at 0 to high at 3.
/// </summary>
public enum DepositorGroup
{
    NonDepositor = 0,
    LowDepositor = 1,
    MidDepositor = 2,
    HighDepostor = 3
}
