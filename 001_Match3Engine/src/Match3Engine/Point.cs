/*
 * A cell coordinate on the board.
 */
namespace Match3Engine
{
    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X;
        public int Y;
    }
}
