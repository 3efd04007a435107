/*
 * A level's field as an asset: its rows of cells (the first row at the top), the fruits (chip
 * colours) that fill it with their chances, and its goals.
 */
using UnityEngine;

namespace Match3Level
{
    [CreateAssetMenu(fileName = "FieldData", menuName = "Match3/FieldDataSO")]
    public class FieldDataSO : ScriptableObject
    {
        public string LevelId;
        public int LevelNumber;
        public Match3Engine.Match3Type Match3Type;
        public LineData[] lines = new LineData[0];
        public Fruits[] fruits = new Fruits[0];
        public Goal goal1;
        public Goal goal2;

        public int width
        {
            get { return lines.Length > 0 ? lines[0].Count : 0; }
        }

        public int height
        {
            get { return lines.Length; }
        }

        public CellData GetCell(int x, int y)
        {
            return lines[y].cells[x];
        }
    }
}
