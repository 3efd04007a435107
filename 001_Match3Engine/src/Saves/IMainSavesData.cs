/*
 * The root of a save that the game writes whole: it gathers the game's state before writing
 * (UpdateData) and hands it back after reading (ApplyData).
 */
public interface IMainSavesData : ISavesData
{
}
