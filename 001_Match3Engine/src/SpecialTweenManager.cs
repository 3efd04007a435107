/*
 * Runs time-based callbacks from a singleton's Update, using Unity's scaled Time.time. Once its
 * start time has passed, each tween calls its action every frame with the elapsed seconds
 * multiplied by timeMul. When endTime has passed, the tween is flagged and then removed at the
 * start of the next frame, so it still gets one call in the frame it is flagged.
 */
using System;
using System.Collections.Generic;

public struct SpecialTween
{
    public float startTime;
    public float endTime;
    public float timeMul;
    public ISpecialTweenTarget target;
    public Action<ISpecialTweenTarget, float> action;
    public bool killOnNextFrame;

    public void Do()
    {
        float time = UnityEngine.Time.time - startTime;
        this.action.Invoke(this.target, time * this.timeMul);
    }
}

public class SpecialTweenManager : MonoSingleton<SpecialTweenManager>
{
    private List<SpecialTween> _activeTweens = new List<SpecialTween>();

    public int active = 0;

    public void AddTween(float startTime, float duration, float timeMul, ISpecialTweenTarget target,
                         Action<ISpecialTweenTarget, float> action)
    {
        SpecialTween tween = new SpecialTween
        {
            startTime = startTime,
            endTime = startTime + (duration * timeMul),
            timeMul = timeMul,
            target = target,
            action = action
        };

        this._activeTweens.Add(tween);
    }

    // Implemented via Update for caring about time scale
    private void Update()
    {
        // This count is taken before removal, so it still includes tweens that are dropped this
        // frame.
        active = this._activeTweens.Count;
        for (int index = this._activeTweens.Count - 1; index >= 0; index--)
        {
            if (this._activeTweens[index].killOnNextFrame)
                this._activeTweens.RemoveAt(index);
        }

        for (int index = this._activeTweens.Count - 1; index >= 0; index--)
        {
            var tween = this._activeTweens[index];
            if (tween.endTime < UnityEngine.Time.time)
            {
                tween.killOnNextFrame = true;
                // SpecialTween is a struct, so the changed copy must be written back into the list
                // for the flag to stick.
                this._activeTweens[index] = tween;
            }

            if (tween.startTime < UnityEngine.Time.time)
            {
                tween.Do();
            }
        }
    }
}
