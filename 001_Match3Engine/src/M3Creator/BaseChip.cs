using UnityEngine;
using UnityEngine.UI;
namespace M3Creator
{
    /// <summary>
    /// すべてのチップの親クラス
    /// </summary>
    public class BaseChip : CellRoot
    {
    }
}
