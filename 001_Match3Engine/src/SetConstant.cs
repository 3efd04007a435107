/*
 * On Awake, writes the fixed value 0.13 into the assigned material's scale float property; with no
 * material set, nothing happens.
 */
using UnityEngine;

public class SetConstant : MonoBehaviour
{
    static readonly int scale = Shader.PropertyToID("scale");
    static readonly float value = 0.13f;

    public Material material;

    void Awake()
    {
        if (material != null)
        {
            material.SetFloat(scale, value);
        }
    }
}
