/*
 * Width and height of a photo fragment, folded into one numeric type code.
 */
using UnityEngine;

public struct FragmentSize
{
    public int Width { get; set; }
    public int Height { get; set; }

    public int FragmentType
    {
        get
        {
            // For example, width 2 and height 3 give 100 * 5 + 1 = 501.
            return 100 * (Width + Height) + Mathf.Abs(Width - Height);
        }
    }
}
