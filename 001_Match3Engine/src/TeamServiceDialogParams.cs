/// <summary>
/// Tournament goal kinds with explicit values, colours below 100 and special goals from 100, plus
/// text and button settings for a dialog.
/// </summary>
public enum TournamentGoals
{
    NONE            =  0,

    DARKBLUE = 2,
    PINK = 5,
    BLUE = 4,
    GREEN = 1,

    BOMBS = 100,
    RAINBOW = 101,
    EASTER_EGG = 102,
    POSY = 103,
    PVP = 104,
    DIGGER_GOAL = 105
}

public struct TeamServiceDialogParams
{
    public string textLocKey;

    public string textSheetTitle;
    public string buttonLocKey;
    public string buttonSheetTitle;

    public ButtonColor buttonColor;
}
