/*
 * Models a bottle whose shown fill level animates toward a target level. FillIn moves the target
 * within [0, Capacity] and starts a coroutine if none is running. Each frame the coroutine steps
 * FillingProgress toward the target and raises OnProccesing. When it arrives it raises OnFilled or
 * OnEmptied. ReserveCapacity keeps a separate reserved amount under the same bounds and does not
 * touch the fill level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine
{
    public class LiquidBottle : MonoBehaviour, ILiquidBottle
    {
        public float ProccesSpeed;

        #region Values
        float _capacity = 0;
        #endregion

        #region Events
        public UnityAction<LiquidBottle> OnFilled;
        public UnityAction<LiquidBottle> OnEmptied;
        public UnityAction<LiquidBottle> OnProccesing;
        #endregion

        #region Public Props
        /// <summary>
        /// Резерв жидкости
        /// </summary>
        public float ReservedCapacity { get; private set; }

        /// <summary>
        /// Уровень заполнения
        /// </summary>
        public float FillingProgress { get; private set; }

        /// <summary>
        /// Лимит уровня заполнения
        /// </summary>
        public float FillingProgressLimit { get; private set; }

        /// <summary>
        /// Объём
        /// </summary>
        public float Capacity
        {
            get { return _capacity; }
            // Negative values become 0, so Capacity is never negative.
            set { _capacity = Mathf.Clamp(value, 0f, float.MaxValue); }
        }

        /// <summary>
        /// Заполнена
        /// </summary>
        public bool Filled { get { return Capacity <= FillingProgress; } }

        /// <summary>
        /// Пустая
        /// </summary>
        public bool Emptied { get { return FillingProgress <= 0; } }

        /// <summary>
        /// Полный резерв
        /// </summary>
        public bool FullReserve { get { return Capacity <= ReservedCapacity; } }

        /// <summary>
        /// Пустой резерв
        /// </summary>
        public bool EmptyReserve { get { return ReservedCapacity <= 0; } }

        /// <summary>
        /// Обработка
        /// </summary>
        public bool Processing { get; private set; }
        #endregion

        #region Methods
        public void ReserveCapacity(float amount)
        {
            // The reserve is bounded by the current Capacity, so a large amount saturates rather
            // than exceeding it.
            var newValue = Mathf.Clamp(ReservedCapacity + amount, 0f, Capacity);

            if (ReservedCapacity < newValue || newValue < ReservedCapacity)
            {
                this.ReservedCapacity = newValue;
            }
        }

        public void FillIn(float amount)
        {
            // Negative amounts lower the target. For example, with Capacity 10 and a limit of 8,
            // FillIn(5) sets the limit to 10 and FillIn(-20) sets it to 0.
            var newValue = Mathf.Clamp(FillingProgressLimit + amount, 0f, Capacity);

            if (FillingProgressLimit < newValue || newValue < FillingProgressLimit)
            {
                FillingProgressLimit = newValue;
                // Only one coroutine runs at a time. Later calls just move the limit, which the
                // running loop reads every frame.
                if (!Processing)
                {
                    Processing = true;
                    StartCoroutine(ProccesRoutine());
                }
            }
        }

        IEnumerator ProccesRoutine()
        {
            var checkValue = 3;
            while (FillingProgress != FillingProgressLimit)
            {
                var diff = FillingProgressLimit - FillingProgress;
                // Large rises speed up in proportion to the gap. A diff of 6 gives twice
                // ProccesSpeed. Draining gives a negative diff, so it always uses the base speed.
                var speed = diff > checkValue ? ProccesSpeed * diff / checkValue : ProccesSpeed;
                // MoveTowards never overshoots, so the loop ends with FillingProgress equal to the
                // limit.
                FillingProgress = Mathf.MoveTowards(FillingProgress, FillingProgressLimit, Time.deltaTime * speed);
                EventHelper.SafeCall(OnProccesing, this);
                yield return 0;
            }
            // Processing is cleared before the events fire, so a handler that calls FillIn starts
            // a new coroutine.
            Processing = false;

            // Filled is checked first. With a Capacity of 0, both flags are true and only OnFilled
            // fires.
            if (Filled)
                EventHelper.SafeCall(OnFilled, this);
            else if (Emptied)
                EventHelper.SafeCall(OnEmptied, this);
        }
        #endregion

    }
}
