/*
 * The pools of the board's effects, one for each kind that the pieces show (the rocket bomb's blast).
 */
using Match3Engine;

public class PoolManager : MonoSingleton<PoolManager>
{
    public EffectPool BombRocket_Pool = new EffectPool();
}
