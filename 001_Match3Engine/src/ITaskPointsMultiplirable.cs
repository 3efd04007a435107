/*
 * Internal event handler that receives an integer multiplicator for task points.
 */
using Match3Engine;

internal interface ITaskPointsMultiplirable : IEventHandler
{
    void SetMultiplicator(int value);
}
