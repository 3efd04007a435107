/*
 * The mechanics of a level's field: the names of the board's elements and abilities that its cells
 * place (Nut, Roach, LockAbility, Snail, ...), each once, in the order of the cells, for the
 * tutorial's animations of the level's mechanics.
 */
using System.Collections.Generic;
using Match3Level;

public class MechanicsCollector
{
    private readonly List<string> _mechanics = new List<string>();

    public void CollectMechanics(FieldDataSO fieldData)
    {
        _mechanics.Clear();
        if (fieldData == null)
        {
            return;
        }
        foreach (LineData line in fieldData.lines)
        {
            foreach (CellData cell in line.cells)
            {
                Add(cell.element);
                Add(cell.ability);
            }
        }
    }

    public List<string> GetMechanics()
    {
        return new List<string>(_mechanics);
    }

    public string MechanicsToString()
    {
        return "Level mechanics: " + string.Join(", ", _mechanics);
    }

    private void Add(string mechanic)
    {
        if (!string.IsNullOrEmpty(mechanic) && !_mechanics.Contains(mechanic))
        {
            _mechanics.Add(mechanic);
        }
    }
}
