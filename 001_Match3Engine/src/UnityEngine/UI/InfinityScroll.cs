/*
 * Turns left-button drags into a stream of positions with inertia, without moving any content
 * itself; each new position goes out through m_OnValueChanged. A potential drag zeroes the
 * velocity, and the begin-drag step records the pointer and the starting position. Each drag step
 * adds the pointer offset. LateUpdate estimates velocity while dragging, and after release it lets
 * the velocity decay and keeps sending positions until it stops.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [SelectionBase]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class InfinityScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public bool horizontal = false;
        public bool vertical = false;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] protected float m_DecelerationRate = 0.135f;
        [SerializeField] protected ScrollRect.ScrollRectEvent m_OnValueChanged = new ScrollRect.ScrollRectEvent();

        // The Scroll rect UI object
        private RectTransform m_ViewRect;

        // The offset from handle position to mouse down position
        private Vector2 m_PointerStartLocalCursor = Vector2.zero;
        protected Vector2 m_ContentStartPosition = Vector2.zero;

        protected Vector2 m_position = Vector2.zero;
        protected Vector2 m_PrevPosition = Vector2.zero;
        protected Vector2 m_Velocity;
        protected Vector2 m_offset;
        protected bool m_Dragging;
        
        /// <summary>
        /// Caches m_Viewport, and falls back to this object's own RectTransform when no viewport is
        /// assigned.
        /// </summary>
        protected RectTransform viewRect
        {
            get
            {
                if (m_ViewRect == null)
                {
                    m_ViewRect = m_Viewport;
                }
                if (m_ViewRect == null)
                {
                    m_ViewRect = (RectTransform)transform;
                }
                return m_ViewRect;
            }
        }

        // Drag related functions
        // Begin dragging the scroll rect.
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;

            m_PointerStartLocalCursor = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
            // m_position has no bounds and is never reset, so each drag continues from where the
            // previous glide ended.
            m_ContentStartPosition = m_position;
            m_Dragging = true;
        }

        // Handling the dragging of the ScrollRect.
        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;

            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out localCursor))
                return;

            m_offset = localCursor - m_PointerStartLocalCursor;
            m_position = m_ContentStartPosition + m_offset;

            SetContentAnchoredPosition(m_position);
        }

        // End dragging the scroll rect
        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }

        // This function will be called on drag initialization
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            // Zeroing velocity on press stops any glide still running, so touching the list halts
            // it.
            m_Velocity = Vector2.zero;

            UpdatePrevData();
        }

        protected virtual void LateUpdate()
        {
            // Unscaled time keeps the glide running even when Time.timeScale is zero.
            float deltaTime = Time.unscaledDeltaTime;

            // If no interactions, but still have velocity, content will continue to move with decreasing velocity
            if (!m_Dragging && (m_Velocity != Vector2.zero))
            {
                for (int axis = 0; axis < 2; axis++)
                {
                    // Velocity decays exponentially per second. With rate 0.135, a velocity of
                    // 1000 falls to 135 after one second and to about 18 after two. Below 1 it
                    // snaps to zero, and the glide ends once both axes are zero.
                    m_Velocity[axis] *= Mathf.Pow(m_DecelerationRate, deltaTime);

                    if (Mathf.Abs(m_Velocity[axis]) < 1)
                        m_Velocity[axis] = 0;

                    m_position[axis] += m_Velocity[axis] * deltaTime;
                }
                SetContentAnchoredPosition(m_position);
                UpdatePrevData();
            }

            if (m_Dragging)
            {
                // Velocity is smoothed rather than taken raw. At 60 frames per second the lerp
                // factor is about 0.17, so one jerky frame moves it only a sixth of the way. The
                // last drag velocity is what carries over after release.
                Vector3 newVelocity = (m_position - m_PrevPosition) / deltaTime;
                m_Velocity = Vector3.Lerp(m_Velocity, newVelocity, deltaTime * 10);
                UpdatePrevData();
            }
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            // A position equal to the last recorded one is not sent. Locked axes are zeroed only
            // in the value sent, while m_position keeps both axes.
            if (position != m_PrevPosition)
            {
                if (!horizontal)
                    position.x = 0;

                if (!vertical)
                    position.y = 0;

                m_OnValueChanged.Invoke(position);
            }
        }

        protected void UpdatePrevData()
        {
            m_PrevPosition = m_position;
        }

        protected void OnDisable()
        {
            // Clearing velocity means a re-enabled scroller does not resume an old glide.
            m_Velocity = Vector2.zero;
        }
    }
}
