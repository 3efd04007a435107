/*
 * Drives a fill bar from a 0–1 Value that callers write directly. Each frame, a changed value is
 * clamped, pushed into the liquid image's fill and used to start or stop a bubble particle effect.
 * A rainbow object supplies a spawn position and plays flashing, appear and idle animations.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour
{
    public RectTransform rainbow;
    public Image liquid;
    public ParticleSystem bubblesPS;
    public float Value;
    public GameObject x3Score;

    private bool _isx3ScoreActive;
    /// <summary>
    /// Starts at -1, outside the clamped range, so the first Update always applies Value.
    /// </summary>
    private float prevVal = -1;

    private void Update()
    {
        if (Value != prevVal)
        {
            // Writing the clamped value back into both fields means an out-of-range value such as
            // 1.4 becomes 1 and is not handled again next frame.
            Value = prevVal = Mathf.Clamp01(Value);
            if (Value == 0)
            {
                bubblesPS.Stop();
                bubblesPS.Clear();
            }
            else if(bubblesPS.isStopped)
            {
                bubblesPS.Play();
            }

            liquid.fillAmount = Value;
        }
    }

    // --------------
    // PUBLIC API
    // --------------
    // chips are being spawned nearbly rainbow container
    public Vector3 GetChipBornPos() => rainbow.position;

    public void PlayFilledAnim()
    {
        var anim = rainbow.GetComponent<Animation>();
        anim.Play("Flashing");
    }
    public void StopFilledAnim()
    {
        var anim = rainbow.GetComponent<Animation>();
        anim.Stop();
    }
    public void PlayRefreshAnim()
    {
        StartCoroutine(PlayRefreshAnimRoutine());
        ShowRainbow();
    }

    public void HideRainbow() => rainbow.gameObject.SetActive(false);
    public void ShowRainbow() => rainbow.gameObject.SetActive(true);
    public bool IsX3ScoreActive { get => _isx3ScoreActive; set => _isx3ScoreActive = value; }
    public void SetX3Score(bool status)
    {
    }

    #region COROUTINES
    private IEnumerator PlayRefreshAnimRoutine()
    {
        var anim = rainbow.GetComponent<Animation>();
        anim.Play("Appear");
        // The wait is checked once per frame, so Idle starts on the first frame after Appear stops
        // playing.
        WaitWhile wait = new WaitWhile(() => anim.isPlaying);
        yield return wait;
        anim.Play("Idle");
    }
    #endregion
}
