/*
 * Applies the track sprite and an optional background sprite at half their native size, and
 * mirrors both through a shared scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrackElement : MonoBehaviour
{
    [SerializeField] private Image trackBG;
    [SerializeField] private Image track;

    public void SetTrack(Sprite trackSprite, Sprite bgSprite)
    {
        track.sprite = trackSprite;
        track.SetNativeSize();
        // For a 200x40 sprite, SetNativeSize gives 200x40 and halving gives 100x20.
        TrackTr().sizeDelta /= 2;

        if(trackBG != null)
        {
            trackBG.sprite = bgSprite;
            trackBG.SetNativeSize();
            TrackBGTr().sizeDelta /= 2;

            var trackBgRT = TrackBGTr();
            // The 7-unit downward shift is relative, so every call moves the background another 7
            // units lower.
            trackBgRT.localPosition = trackBgRT.localPosition + new Vector3(0, -7, 0);
        }
    }

    public RectTransform TrackBGTr()
    {
        return trackBG.rectTransform;
    }

    public RectTransform TrackTr()
    {
        return track.rectTransform;
    }

    public void FlipTrack(Vector3 scale)
    {
        TrackTr().localScale = scale;
        if(trackBG != null)
        TrackBGTr().localScale = scale;
    }

}
