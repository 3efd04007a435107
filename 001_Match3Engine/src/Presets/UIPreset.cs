/*
 * Base for preset views that a manager matches by id: Init hands over the data, Set and Clear by
 * default start SetRoutine and ClearRoutine as coroutines, and IsReady lets callers wait for them
 * to finish.
 */
using System.Collections;
using System.Collections.Generic;
using Presets;
using UnityEngine;

namespace  Presets
{
    public abstract class UIPreset : MonoBehaviour
    {
        public int id;
        public RectTransform root;
        
        public virtual bool IsReady => true;
        public abstract void Init(PresetData data);
        
        public virtual void Set()
        {
            StartCoroutine(SetRoutine());
        }

        protected virtual IEnumerator SetRoutine()
        {
            yield break;
        }
        
        
        
        public virtual void Clear()
        {
            StartCoroutine(ClearRoutine());        
        }

        protected virtual IEnumerator ClearRoutine()
        {
            yield break;
        }
    }
}
