/*
 * Draws an animated lightning bolt between start and end with a LineRenderer. Each frame it aims
 * the object at end, eases the drawn length toward the real gap and rebuilds bend points whose
 * sideways wobble comes from curves scrolled over time. The line fades in after spawning, and
 * FadeOut fades it back and then despawns it. The pool hooks reset alpha and length so a reused
 * instance starts invisible and short again.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Match3Engine
{
    public class SmoothLightning : MonoBehaviour, IUnityPoolable
    {
        public Vector3 start;
        public Vector3 end;
        private LineRenderer line;
        public Vector3[] bendPoint;

        public int bend = 10;
        public float speed = 10;

        public Color startColor;
        public Color endColor;

        public AnimationCurve lineCurve;
        public AnimationCurve factorCurve;

        public float minLength = 2;
        public float fadeSpeed = 1;
        public float moveSpeed = 5;

        public string sortingLayer;
        public int sortingOrder;

        private float distance;
        private bool destroing = false;

        private float angleZ;
        private Vector3 direction;
        private float shift;

        public Action DespawnAction { get; set; }

        public bool setColors;

        void Awake()
        {
            line = GetComponent<LineRenderer>();

            // The point count is fixed here from bend, and Update writes bend entries, so bend has
            // to stay unchanged after Awake.
            bendPoint = new Vector3[bend];

            line.positionCount = bend;
            line.SetPositions(bendPoint);
            startColor.a = 0;
            endColor.a = 0;
            line.startColor = startColor;
            line.endColor = endColor;

            line.sortingLayerName = sortingLayer;
            line.sortingOrder = sortingOrder;

            // Starting at 1 makes a new bolt grow from one unit toward the real distance instead
            // of appearing at full length.
            distance = 1;
        }

        void Update()
        {
            // CALCULATE DIRECTION

            direction = (end - start);
            distance = Mathf.Lerp(distance, direction.magnitude, Time.deltaTime * moveSpeed);
            // Atan2 gives the angle from the x axis; subtracting 90 degrees turns the object's y
            // axis toward end, which is the axis the points are laid along.
            angleZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
            Vector3 eulerAngles = transform.localEulerAngles;
            eulerAngles.z = angleZ;

            // SETUP LINE POSITION AND ROTATION

            transform.localEulerAngles = eulerAngles;
            transform.position = new Vector3(start.x, start.y, 100);

            // USE "SHIFT" AS TIME SHIFTING, LIKE LIGHTNING MOVEMENT

            shift += Time.deltaTime * speed;

            if (shift > 1)
            {
                shift %= 1;
            }

            // Scales the wobble down for short bolts. With minLength 2, a distance of 1 gives half
            // amplitude, and a distance of 2 or more gives full amplitude.
            float id = Mathf.Clamp01(distance / minLength);

            for (int i = 0; i < bend; i++)
            {
                var tx = (float)i / (float)bend;
                var time = shift + tx;
                time %= 1;

                // y places point i at fraction i/bend of the distance, so with bend 10 and
                // distance 5 the points run from 0 to 4.5. x is the wobble, read from lineCurve at
                // a time-shifted phase and shaped along the bolt by factorCurve.
                bendPoint[i] = new Vector3(lineCurve.Evaluate(time) * id * factorCurve.Evaluate(tx), tx * distance);
            }

            if (startColor.a < 1 && !destroing)
            {
                // The chained assignment keeps both end alphas equal; fade-in stops once FadeOut
                // has started.
                startColor.a = endColor.a = endColor.a + Time.deltaTime * fadeSpeed;
                line.startColor = startColor;
                line.endColor = endColor;
            }

            line.SetPositions(bendPoint);
        }

        public void FadeOut()
        {
            StartCoroutine(FadeOutRoutine());
        }

        IEnumerator FadeOutRoutine()
        {
            if (!destroing)
                destroing = true;

            while (startColor.a > 0.01f)
            {
                startColor.a = endColor.a = endColor.a - Time.deltaTime * fadeSpeed;
                line.startColor = startColor;
                line.endColor = endColor;
                yield return 0;
            }

            Despawn();

            yield break;
        }

        public void OnPoolEnter()
        {
            // Stopping coroutines here halts a fade-out still in progress, so it cannot call
            // Despawn again after the object is pooled.
            StopAllCoroutines();
        }

        public void OnPoolExit()
        {
            destroing = false;
            startColor.a = 0;
            endColor.a = 0;
            line.startColor = startColor;
            line.endColor = endColor;
            distance = 1;
        }

        public SmoothLightning Spawn(Transform parent, Vector3 start, Vector3 end)
        {
            transform.SetParent(parent, false);
            transform.position = start;
            this.start = start;
            this.end = end;

            return this;
        }

        GameObject IUnityPoolable.gameObject { get { return base.gameObject; } }

        public void Despawn()
        {
            if (DespawnAction != null)
                DespawnAction();
            else
                Destroy(gameObject);
        }
    }
}
