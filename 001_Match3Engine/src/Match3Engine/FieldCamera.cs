/*
 * The camera over the board: an orthographic camera that ShowField frames on the field in play
 * (the whole board, with a slot's margin, on the screen's width and height) and HideField turns
 * away from it. It converts board points to screen points and back for the input and the UI.
 */
using System;
using UnityEngine;

namespace Match3Engine
{
    public class FieldCamera : MonoSingleton<FieldCamera>
    {
        private const float HiddenOffset = 100f;

        private Camera _camera;

        public Camera camera
        {
            get { return _camera; }
        }

        public bool IsFieldMoving
        {
            get { return false; }
        }

        protected override void Init()
        {
            _camera = GetComponent<Camera>();
            if (_camera == null)
            {
                _camera = gameObject.AddComponent<Camera>();
            }
            // The board's camera is the match-3 scene's main camera: the scene's blank one steps aside.
            if (Camera.main != null && Camera.main != _camera) Camera.main.gameObject.SetActive(false);
            _camera.orthographic = true;
            gameObject.tag = "MainCamera";
            transform.position = new Vector3(0f, 0f, -10f);
        }

        public static Vector3 WorldToScreenPoint(Vector3 point)
        {
            return Instance._camera.WorldToScreenPoint(point);
        }

        public static Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return Instance._camera.ScreenToWorldPoint(point);
        }

        public void ShowField(Action onShown = null)
        {
            FieldAssistant field = FieldAssistant.Instance;
            float halfHeight = (field.Height + 1) * field.slotOffset * 0.5f;
            float halfWidth = (field.Width + 1) * field.slotOffset * 0.5f;
            _camera.orthographicSize = Mathf.Max(halfHeight, halfWidth / _camera.aspect);
            Vector3 center = field.transform.position;
            transform.position = new Vector3(center.x, center.y, -10f);
            if (onShown != null)
            {
                onShown();
            }
        }

        public void HideField()
        {
            transform.position = new Vector3(HiddenOffset, 0f, -10f);
        }
    }
}
