/*
 * Fixed-size 2D grid stored in one flat array in rows of Width cells. Reads outside the grid
 * return the empty value given to the constructor instead of failing, so lookups at the edges need
 * no separate check, while writes go straight to the array. Enumeration and Foreach visit cells in
 * storage order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Match3Engine
{
    public class Grid<TCell> : IGrid<TCell>
    {
        /// <summary>
        /// empty defaults to default(TCell) and is only returned for out-of-range reads; it is not
        /// written into the cells, which start as default(TCell).
        /// </summary>
        public Grid(int width, int height, TCell empty = default(TCell))
        {
            _empty = empty;

            Width = width;
            Height = height;

            _data = new TCell[width * height];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public TCell this[Point point]
        {
            get { return this[point.X, point.Y]; }
            set { this[point.X, point.Y] = value; }
        }

        public TCell this[int x, int y]
        {
            get
            {
                // Coordinates are checked before the flat index is built, because an x past Width
                // would otherwise land on the next row.
                if ((x < 0) || (x >= Width) || (y < 0) || (y >= Height))
                {
                    return _empty;
                }

                var arrayIndex = GetArrayIndex(x, y);
                if ((arrayIndex < 0) || (arrayIndex > _data.Length - 1))
                {
                    return _empty;
                }

                return _data[arrayIndex];
            }

            set
            {
                _data[GetArrayIndex(x, y)] = value;
            }
        }

        public void Fill(TCell cell)
        {
            for (int i = 0; i < _data.Length; ++i)
            {
                _data[i] = cell;
            }
        }

        public void Fill(Func<TCell> createCell)
        {
            for (int i = 0; i < _data.Length; ++i)
            {
                _data[i] = createCell();
            }
        }

        /// <summary>
        /// Copies items in storage order starting at the first cell; a shorter sequence leaves the
        /// remaining cells unchanged, and the sequence must not yield more than Width * Height
        /// items.
        /// </summary>
        public void Fill(IEnumerable<TCell> enumerable)
        {
            int index = 0;
            foreach (TCell cell in enumerable)
            {
                _data[index] = cell;
                index++;
            }
        }

        public void Foreach(Action<TCell> action)
        {
            TCell[] array = _data;
            for (int i = 0; i < array.Length; i++)
            {
                TCell obj = array[i];
                action(obj);
            }
        }

        public IEnumerator<TCell> GetEnumerator()
        {
            for (int i = 0; i < _data.Length; ++i)
            {
                yield return _data[i];
            }
        }

        public bool IsOutOfBounds(int x, int y)
        {
            return (x < 0) || (x >= Width) || (y < 0) || (y >= Height);
        }

        public bool IsOutOfBounds(Point point)
        {
            return IsOutOfBounds(point.X, point.Y);
        }

        /// <summary>
        /// Row-major layout: with Width 4, cell (1, 2) maps to 1 + 4 * 2 = 9.
        /// </summary>
        private int GetArrayIndex(int x, int y)
        {
            int index = x + Width * (y);

            return index;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private readonly TCell[] _data;
        private readonly TCell _empty;
    }
}
