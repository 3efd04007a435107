/// <summary>
/// Интерфейс который отвечает за манаджмент валюты Keys
/// </summary>
public interface IKeys
{
	/// <summary>
	/// Добавляет игроку Keys
	/// </summary>
	/// <param name="addValue">количеество Keys которое нужно добавить игроку</param>
	/// <param name="ignoreSave">Игнорировать ли сохранения, бывают такие случаи когда нуно добавить <see cref="Keys:"/> но не сохранять, также меняется UI</param>
	void AddKeys(int addValue, bool ignoreSave = false, bool refreshUI = true);

	/// <summary>
	/// Пытается вычесть игроку Keys передаваемое именно тут кол-во если хватает то монеты снимаются, также меняюется UI, если их не хватает то ничего не снимается и UI не меняется.
	/// </summary>
	/// <param name="starsToSubstract"></param>
	bool TrySubstractStars(int starsToSubstract);
}
