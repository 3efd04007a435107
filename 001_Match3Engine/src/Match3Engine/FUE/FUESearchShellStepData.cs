/*
 * A tutorial step that points at every shell on the board; the board has no shell piece, so it finds none.
 */
using System;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchShellStepData : FUESearchStepData
    {
    }
}
