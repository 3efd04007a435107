/// <summary>
/// Манагер монеток
/// </summary>
public interface ICoins
{
    /// <summary>
    /// Потратить монетки.
    /// </summary>
    /// <param name="amount">Количество монет которое пытаемся вычесть из текущего запаса.</param>
    /// <param name="ignoreSave">Игнорировать сохранения.</param>
    /// <returns>Пытается потратить известное кол-во монет, если хватает то вычитает их и возращает bool TRUE, если не хватает возварщает FALSE</returns>
    bool TrySpendCoins(int amount, bool ignoreSave = false);

    /// <summary>
    /// Добовляет известное кол-во монет в копилку.
    /// </summary>
    /// <param name="addValue">Количество монет на сколько увеличить количество монет.</param>
    /// <param name="ignoreSave">Игнорировать сохранение.</param>
    /// <param name="refreshUI">Обновить ли график отрисовки объектов</param>
    void AddCoins(int addValue, bool ignoreSave = false, bool refreshUI = true);

    /// <summary>
    /// Проверяет достаточно ли известного кол-ва монет для определенной траты.
    /// </summary>
    /// <param name="amount">Кол-во монет для проверки.</param>
    /// <returns>Bool TRUE если монет достаточно, FALSE если монет не достаточно</returns>
    bool IsEnough(int amount);
}
