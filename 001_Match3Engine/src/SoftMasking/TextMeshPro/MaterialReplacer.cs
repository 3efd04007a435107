/*
 * Swaps TextMesh Pro materials for soft-mask versions: a material whose shader name starts with
 * "TextMeshPro/" gets a new material on the shader of the same name under "Soft Mask/", with its
 * properties copied.
 */
namespace SoftMasking.TextMeshPro {
    using UnityEngine;
    
    [GlobalMaterialReplacer]
    public class MaterialReplacer : IMaterialReplacer {
        
        public int order {
            get {
                return 10;
            }
        }
        
        public Material Replace(Material material) {
            if ((material && material.shader) && material.shader.name.StartsWith("TextMeshPro/")) {
                var replacementShader = Shader.Find("Soft Mask/" + material.shader.name);
                if (replacementShader) {
                    var newMaterial = new Material(replacementShader);
                    newMaterial.CopyPropertiesFromMaterial(material);
                    return newMaterial;
                }
            }
            // Null means no replacement applies, including when no matching soft-mask shader is
            // found.
            return null;
        }
    }
}
