/*
 * Calendar tooltip that moves next to a clicked cell and shows that cell's localized description,
 * hiding the text when the cell has no CalendarPart.
 */
using TMPro;
using UnityEngine;

public class UICalendarTooltip : MonoBehaviour
{
    [SerializeField] private RectTransform _center;

    [SerializeField] private TMP_Text _tooltipText;

    [SerializeField] private Vector2 _tooltipOffset;

    private RectTransform _rect;
    public RectTransform RectTransform
    {
        get
        {
            // Looked up on first use and cached.
            if (_rect == null)
            {
                _rect = GetComponent<RectTransform>();
            }

            return _rect;
        }
    }

    public void Show(CalendarCell cell)
    {
        var clickedRect = cell.GetComponent<RectTransform>();

        // A cell without a RectTransform leaves the tooltip unchanged.
        if (clickedRect != null)
        {
            gameObject.SetActive(true);
            SetPosition(clickedRect);
            SetText(cell.CalendarPart);
        }
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetPosition(RectTransform clickedRect)
    {
        // The cell's world position is converted into _center's local space and then offset, so a
        // cell at (100, 50) with offset (0, 80) lands at (100, 130).
        var position = _center.transform.InverseTransformPoint(clickedRect.position);
        RectTransform.localPosition = new Vector2(position.x, position.y) + _tooltipOffset;
    }

    private void SetText(CalendarPart part)
    {
        if (part != null)
        {
            _tooltipText.gameObject.SetActive(true);
            _tooltipText.text = Language.Get(part.DescriptionLocalizationKey, part.DescriptionLocalizationSheet);
        }
        else
        {
            _tooltipText.text = string.Empty;
            _tooltipText.gameObject.SetActive(false);
        }
    }
}
