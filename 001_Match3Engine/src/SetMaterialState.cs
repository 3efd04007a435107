/*
 * Writes black with a configured alpha into the target renderer's _ColorTint. One alpha applies on
 * enable and another on disable, and nothing happens when no target is set.
 */
using UnityEngine;


public class SetMaterialState : MonoBehaviour
{
    [SerializeField] private GameObject targetObj;
    [SerializeField] private float materialAlphaValue;
    [SerializeField] private float materialAlphaDisableValue;
    
    private const string targetVariableName = "_ColorTint";

    private void OnEnable()
    {
        SetValue(materialAlphaValue);
    }

    private void OnDisable()
    {
        SetValue(materialAlphaDisableValue);
    }

    private void SetValue(float value)
    {
        if (targetObj == null)
            return;
        
        var renderer = targetObj.GetComponent<Renderer>();
        // Renderer.material gives this renderer its own material instance, so shared materials are
        // not changed.
        renderer.material.SetColor(targetVariableName, new Color(0,0,0, value));
    }
}
