/*
 * Draws a debug line each frame across the orthographic camera's visible rectangle, from
 * bottom-left to top-right; for example, size 5 and aspect 2 give a 20 by 10 area centred on the
 * camera position.
 */
using UnityEngine;

public class TestCameraBounds : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;
    
    void Update()
    {
        if (_camera == null)
        {
            return;
        }
        
        float screenHeight = 2f * _camera.orthographicSize;
        float screenWidth = screenHeight * _camera.aspect;
        Vector2 worldScreenHalfSize = new Vector2(screenWidth, screenHeight) * 0.5f;
        Vector2 bottomLeft = (Vector2) _camera.transform.position - worldScreenHalfSize;
        Vector2 topRight = (Vector2) _camera.transform.position + worldScreenHalfSize;
        Debug.DrawLine(bottomLeft, topRight);
    }
}
