/*
 * Zoom that, on each call, closes a share of the gap to the target equal to _lerpValue times the
 * frame time.
 */
using UnityEngine;

public class LerpCameraZoom : ICameraZoom 
{
    private float _lerpValue;

    public LerpCameraZoom(float lerpValue)
    {
        _lerpValue = lerpValue;
    }

    public float Zoom(float currentZoom, float targetZoom)
    {    
        return Mathf.Lerp(currentZoom, targetZoom, _lerpValue * Time.deltaTime);
    }
}
