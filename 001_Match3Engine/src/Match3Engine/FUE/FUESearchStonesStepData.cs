/*
 * A tutorial step that points at every stone on the board; the board has no stone piece (only its name, Constants.STONE), so it finds none.
 */
using System;

namespace Match3Engine.FUE
{
    [Serializable]
    public class FUESearchStonesStepData : FUESearchStepData
    {
    }
}
