/*
 * What every manager of the game's parts is (the currencies, the match-3 types); GameManager.Managers
 * hands them out.
 */
public interface IBaseManager
{
}
