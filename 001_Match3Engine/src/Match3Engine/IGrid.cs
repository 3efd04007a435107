/*
 * A fixed-size 2D grid of cells read and written by coordinates or by point, enumerated in storage
 * order.
 */
using System.Collections.Generic;

namespace Match3Engine
{
    public interface IGrid<TCell> : IEnumerable<TCell>
    {
        int Width { get; }
        int Height { get; }

        TCell this[int x, int y] { get; set; }
        TCell this[Point point] { get; set; }
    }
}
