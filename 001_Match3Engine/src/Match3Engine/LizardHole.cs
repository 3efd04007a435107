/*
 * Substrate storing a lizard hole's starting color, current color and extra-point flag, all set
 * together by Initialize.
 */
using UnityEngine;

namespace Match3Engine
{
    public class LizardHole : Substrate
    {
        public bool plus = false;
        public int color = 0;
        public int firstColor = -1;

        public void Initialize(int startCol, int col, bool extraPoint)
        {
            firstColor = startCol;
            color = col;
            plus = extraPoint;
        }
    }
}
