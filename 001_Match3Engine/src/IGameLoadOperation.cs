/*
 * A load step that is also an RSG promise and is started by calling Do.
 */
using RSG;

public interface IGameLoadOperation : IPromise
{
    void Do ();
}
