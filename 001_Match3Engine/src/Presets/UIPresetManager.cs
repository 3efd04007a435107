/*
 * Applies a chosen Preset to a list of UIPreset views and clears them again. SetPreset checks
 * every data entry against every view and calls Init then Set on each view whose id matches, so
 * one entry can drive several views and a view with no match keeps its state. The random and
 * indexed overloads pick from the settings list and feed that method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Presets;
using UnityEngine;

namespace Presets
{
    public class UIPresetManager : MonoBehaviour
    {
        public PresetSettings presets;
        public List<UIPreset> uiPresets = new List<UIPreset>();

        /// <summary>
        /// True when every view reports ready, and also when the list is empty.
        /// </summary>
        public bool IsReady => uiPresets.TrueForAll(x => x.IsReady);

        public void SetPreset(Preset preset)
        {
            if (preset == null)
            {
                return;
            }

            for (int i = 0; i < preset.data.Count; i++)
            {
                var item = preset.data[i];
                for (int j = 0; j < uiPresets.Count; j++)
                {
                    var uiPreset = uiPresets[j];
                    if (item.id == uiPreset.id)
                    {
                        uiPreset.Init(item);
                        uiPreset.Set();
                    }
                }
            }
        }

        public void SetRandomPreset()
        {
            // Random.Range with int arguments excludes the maximum, so any index from 0 to Count-1
            // can be picked; the list needs at least one preset.
            Preset preset = presets.presets[UnityEngine.Random.Range(0, presets.presets.Count)];
            SetPreset(preset);
        }

        public void SetPreset(int index)
        {
            // With three presets, index 3 gives 2 < 3 and returns without changes, while index 2
            // proceeds.
            if (presets.presets.Count - 1 < index)
            {
                return;
            }

            Preset preset = presets.presets[index];
            SetPreset(preset);
        }

        public int GetPresetSize()
        {
            if (presets == null)
            {
                return 0;
            }
            return presets.presets.Count;
        }

        [ContextMenu("Clear")]
        public void ClearPreset()
        {
            for (int i = 0; i < uiPresets.Count; i++)
            {
                uiPresets[i].Clear();
            }
        }
        
        /// <summary>
        /// Clears one view at a time and waits until that view reports IsReady before clearing the
        /// next.
        /// </summary>
        public IEnumerator ClearStepByStepCoroutine()
        {
            for (int i = 0; i < uiPresets.Count; i++)
            {
                UIPreset uiPreset = uiPresets[i];
                uiPreset.Clear();
                yield return new WaitUntil(() => uiPreset.IsReady);
            }
            
        }
    }
}
