/*
 * Shapes a highlight from an inner image and a cut-out outer image. SetProperties copies
 * maskProperties onto the inner image and converts its world corners into the outer image's space
 * for the mesh effect. UpdateImage then marks that mesh dirty and sets the outer image's target
 * rect. While the component is enabled, vertex changes on the inner image rerun UpdateImage
 * through the registered callback. The conversion uses an offset captured in OnEnable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Match3Engine.FUE
{
    [System.Serializable]
    public class UIFUEMaskController : MonoBehaviour
    {
        public Image innerImage;
        public CutOutImage outImage;
        public UIFueMesh outImageMesh;

        public FUEMaskProperties maskProperties;

        private Vector3 offset;

        private Button _innerImageButton;

        private void OnEnable()
        {
            innerImage.RegisterDirtyVerticesCallback(UpdateImage);
            offset = UIMainController.Instance.transform.GetComponent<RectTransform>().anchoredPosition;
        }

        private void OnDisable()
        {
            innerImage.UnregisterDirtyVerticesCallback(UpdateImage);
            if (innerImage is CustomShapeImage)
            {
                ((CustomShapeImage)innerImage).alphaValueToRaycast = 1;
            }
        }

        public void UpdateImage()
        {
            outImageMesh.UpdateImage();
            // Corners 0 and 2 are opposite corners: converted corners (10, 20) and (110, 70) give
            // a rect at (10, 20) with size (100, 50).
            outImage.SetTargetRect(new Rect(outImageMesh.corners[0], outImageMesh.corners[2] - outImageMesh.corners[0]));
        }

        public void SetProperties()
        {
            if (maskProperties.enableInnerImageInteract)
            {
                if (_innerImageButton == null)
                {
                    _innerImageButton = innerImage.gameObject.AddComponent<Button>();
                    // Added only once; its clicks call the close action of the popup of the step
                    // in progress. The hard cast below requires innerImage to be a
                    // CustomShapeImage.
                    _innerImageButton.onClick.AddListener(FUEController.fueInProgress.popup.CloseWindowButtonAction);
                }
                ((CustomShapeImage)innerImage).alphaValueToRaycast = 0;
            }
            else if (_innerImageButton != null)
            {
                // Turning interaction off destroys the button, so a later call with interaction on
                // adds a fresh one.
                Destroy(_innerImageButton);
                _innerImageButton = null;
            }

            innerImage.sprite = maskProperties.sprite;
            innerImage.rectTransform.localScale = maskProperties.scale;
            innerImage.rectTransform.position = maskProperties.position;
            innerImage.rectTransform.pivot = maskProperties.pivot;
            if (maskProperties.flipXY)
            {
                RectTransformUtility.FlipLayoutAxes(innerImage.rectTransform, true, false);
            }

            innerImage.rectTransform.eulerAngles = maskProperties.flipXY ? new Vector3(0, 0, 90) : Vector3.zero;

            // Any nonzero slice component, for example (0, 0, 4, 0), selects sliced drawing.
            bool isSliced = maskProperties.slice != Vector4.zero;
            innerImage.type = isSliced ? Image.Type.Sliced : Image.Type.Simple;
            innerImage.rectTransform.sizeDelta = maskProperties.size;
            innerImage.preserveAspect = false;

            // Replaces the scale set above. A mirrored axis is negated, so scale (1.2, 1) with
            // mirrorX becomes (-1.2, 1, 1).
            innerImage.rectTransform.localScale = new Vector3(maskProperties.mirrorX ? -maskProperties.scale.x : maskProperties.scale.x,
                maskProperties.mirrorY ? -maskProperties.scale.y : maskProperties.scale.y, 1);

            Vector3[] outCornerse = new Vector3[4];
            innerImage.rectTransform.GetWorldCorners(outCornerse);
            outImageMesh.corners = ConvertPoints(outCornerse);
            UpdateImage();
        }

        private Vector3 ConvertPoint(Vector3 point)
        {
            // Only the x of the lossy scale is used. Example: point (540, 960), offset (0, 0) and
            // lossyScale.x 0.5 give (1080, 1920).
            return (point - offset) / outImage.transform.lossyScale.x;
        }

        private Vector3[] ConvertPoints(Vector3[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = ConvertPoint(points[i]);
            }
            return points;
        }
    }
}
