// Stand-in for the I2 Localization plugin's namespace I2.Loc. The game's files import the namespace
// but call none of its members (the game localizes through its own classes), so the class is empty.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
