/*
 * The board's geometry: the offset of each side (Top is y + 1, Right is x + 1), sides mirrored,
 * turned and combined into diagonals; the neighbour bits that bordered tiles read (1 2 4 above,
 * 0x10 and 0x40 beside, 0x80 0x20 0x100 below) with their offsets and, for each corner of a tile,
 * the bits it looks at and the masks that pick its border sprite; and a few helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    public static class Utils
    {
        public enum TileBorder
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom
        }

        public static readonly Side[] straightSides = { Side.Top, Side.Right, Side.Bottom, Side.Left };

        public static readonly Side[] allSides =
        {
            Side.Top, Side.UpperRight, Side.Right, Side.LowerRight,
            Side.Bottom, Side.LowerLeft, Side.Left, Side.UpperLeft
        };

        /// <summary>
        /// Neighbour bit to its offset (x, y).
        /// </summary>
        public static readonly Dictionary<int, int[]> DirMap = new Dictionary<int, int[]>
        {
            { 0x1, new[] { -1, 1 } },
            { 0x2, new[] { 0, 1 } },
            { 0x4, new[] { 1, 1 } },
            { 0x10, new[] { -1, 0 } },
            { 0x40, new[] { 1, 0 } },
            { 0x80, new[] { -1, -1 } },
            { 0x20, new[] { 0, -1 } },
            { 0x100, new[] { 1, -1 } }
        };

        /// <summary>
        /// The neighbour bits each corner of a tile looks at: its two sides and the diagonal between.
        /// </summary>
        public static readonly Dictionary<TileBorder, int[]> GroundBorderNears = new Dictionary<TileBorder, int[]>
        {
            { TileBorder.LeftTop, new[] { 0x10, 0x1, 0x2 } },
            { TileBorder.LeftBottom, new[] { 0x10, 0x80, 0x20 } },
            { TileBorder.RightTop, new[] { 0x40, 0x4, 0x2 } },
            { TileBorder.RightBottom, new[] { 0x40, 0x100, 0x20 } }
        };

        /// <summary>
        /// For each corner, the masks of open neighbours in the order of its sprites: the side edge,
        /// the top or bottom edge, the outer corner, the inner corner.
        /// </summary>
        public static readonly Dictionary<TileBorder, int[]> GroundBorderMasks = new Dictionary<TileBorder, int[]>
        {
            { TileBorder.LeftTop, new[] { 0x10 | 0x1, 0x2 | 0x1, 0x10 | 0x1 | 0x2, 0x1 } },
            { TileBorder.LeftBottom, new[] { 0x10 | 0x80, 0x20 | 0x80, 0x10 | 0x80 | 0x20, 0x80 } },
            { TileBorder.RightTop, new[] { 0x40 | 0x4, 0x2 | 0x4, 0x40 | 0x4 | 0x2, 0x4 } },
            { TileBorder.RightBottom, new[] { 0x40 | 0x100, 0x20 | 0x100, 0x40 | 0x100 | 0x20, 0x100 } }
        };

        /// <summary>
        /// A path's corners: the side edge, the top or bottom edge and the outer corner.
        /// </summary>
        public static readonly Dictionary<TileBorder, int[]> PathBorderMasks = new Dictionary<TileBorder, int[]>
        {
            { TileBorder.LeftTop, new[] { 0x10, 0x2, 0x10 | 0x2 } },
            { TileBorder.LeftBottom, new[] { 0x10, 0x20, 0x10 | 0x20 } },
            { TileBorder.RightTop, new[] { 0x40, 0x2, 0x40 | 0x2 } },
            { TileBorder.RightBottom, new[] { 0x40, 0x20, 0x40 | 0x20 } }
        };

        public static int SideOffsetX(Side side)
        {
            switch (side)
            {
                case Side.Right:
                case Side.UpperRight:
                case Side.LowerRight:
                    return 1;
                case Side.Left:
                case Side.UpperLeft:
                case Side.LowerLeft:
                    return -1;
                default:
                    return 0;
            }
        }

        public static int SideOffsetY(Side side)
        {
            switch (side)
            {
                case Side.Top:
                case Side.UpperRight:
                case Side.UpperLeft:
                    return 1;
                case Side.Bottom:
                case Side.LowerRight:
                case Side.LowerLeft:
                    return -1;
                default:
                    return 0;
            }
        }

        public static Side MirrorSide(Side side)
        {
            switch (side)
            {
                case Side.Top: return Side.Bottom;
                case Side.Bottom: return Side.Top;
                case Side.Left: return Side.Right;
                case Side.Right: return Side.Left;
                case Side.UpperRight: return Side.LowerLeft;
                case Side.LowerLeft: return Side.UpperRight;
                case Side.UpperLeft: return Side.LowerRight;
                case Side.LowerRight: return Side.UpperLeft;
                default: return Side.Null;
            }
        }

        /// <summary>
        /// A straight side turned clockwise by steps quarter turns (anticlockwise when negative).
        /// </summary>
        public static Side RotateSide(Side side, int steps)
        {
            int index = Array.IndexOf(straightSides, side);
            if (index < 0)
            {
                return Side.Null;
            }
            return straightSides[((index + steps) % 4 + 4) % 4];
        }

        /// <summary>
        /// The diagonal between two straight sides (Bottom and Left give LowerLeft).
        /// </summary>
        public static Side DiagonalSide(Side a, Side b)
        {
            int dx = SideOffsetX(a) + SideOffsetX(b);
            int dy = SideOffsetY(a) + SideOffsetY(b);
            foreach (Side side in allSides)
            {
                if (SideOffsetX(side) == dx && SideOffsetY(side) == dy && dx != 0 && dy != 0)
                {
                    return side;
                }
            }
            return Side.Null;
        }

        /// <summary>
        /// The vector turned by angle degrees about the z axis.
        /// </summary>
        public static Vector3 Rotate2DVec(Vector3 vector, float angle)
        {
            float rad = angle * Mathf.Deg2Rad;
            float cos = Mathf.Cos(rad);
            float sin = Mathf.Sin(rad);
            return new Vector3(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos, vector.z);
        }

        /// <summary>
        /// Waits, a frame at a time, until the condition holds.
        /// </summary>
        public static IEnumerator WaitFor(Func<bool> condition)
        {
            while (!condition())
            {
                yield return null;
            }
        }
    }
}
