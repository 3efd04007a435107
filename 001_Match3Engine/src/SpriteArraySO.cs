/*
 * A concrete sprite array asset type that can be created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/ArraySO/Sprite", order = 100)]
public class SpriteArraySO : ArraySO<Sprite> {
        
}
