/*
 * Extension methods that copy a grid cell by cell, walking the source's width and height and
 * writing each cell to the same coordinate in the destination.
 */
using System;
namespace Match3Engine
{
    public static class GridUtils
    {
        public static void CopyTo<TCell>(this IGrid<TCell> source, IGrid<TCell> destination)
        {
            for (int i = 0; i < source.Width; ++i)
            {
                for (int k = 0; k < source.Height; ++k)
                {
                    destination[i, k] = source[i, k];
                }
            }
        }

        /// <summary>
        /// copyFunc is applied to each cell, so the destination can receive new copies rather than
        /// the same cell values.
        /// </summary>
        public static void CopyTo<TCell>(this IGrid<TCell> source, IGrid<TCell> destination, Func<TCell, TCell> copyFunc)
        {
            for (int i = 0; i < source.Width; ++i)
            {
                for (int k = 0; k < source.Height; ++k)
                {
                    destination[i, k] = copyFunc(source[i, k]);
                }
            }
        }
    }
}
