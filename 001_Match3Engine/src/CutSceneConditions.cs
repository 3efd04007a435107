/*
 * Cut scene conditions numbered 1 and 2, so no member has the value zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Dialog.ReferenceSO;

public enum CutSceneConditions 
{ 
    InitialCutScene = 1,
    FinishCutScene = 2
}
