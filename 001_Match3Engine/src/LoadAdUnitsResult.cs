using System.Collections.Generic;

/// <summary>
/// Структура данных, хранящая результаты загрузки
/// </summary>
public class LoadAdUnitsResult 
{
	public bool success;
	public IEnumerable<IAdUnit> units;
}
