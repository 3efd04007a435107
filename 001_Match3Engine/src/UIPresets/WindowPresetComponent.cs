/*
 * Loading a preset replaces the previously loaded child with a fresh instance of the preset's
 * "content" prefab at a fixed sibling index. The subclass then binds it through UpdateContent, and
 * finally the enclosing window's animation is refreshed.
 */
using UnityEngine;

namespace UIPresets
{
  public abstract class WindowPresetComponent : PresetComponent
	{
    [SerializeField] private GameObject _loadedChild;
    [SerializeField] private int _siblingIndex;

    public abstract void UpdateContent(UIBaseWindow w, IPresetDataCollection data, GameObject goContent);  

    public override void LoadPreset(PresetSO preset)
		{
      if (_loadedChild != null)
      {
        // The serialized reference lets a later load find and destroy the child created by the
        // previous one.
        DestroyImmediate(_loadedChild, true);
      }


			UIBaseWindow window = GetComponentInParent<UIBaseWindow>();

      var data = preset.GetData();
			var contentPrefab = data.GetUnityObject<GameObject>("content");

      if (contentPrefab != null)
      {
        _loadedChild = Instantiate(contentPrefab, transform, false);
        _loadedChild.transform.SetSiblingIndex(_siblingIndex);

        // window is null when no UIBaseWindow sits on this object or above it, and it is passed to
        // UpdateContent as is.
        UpdateContent(window, data, _loadedChild);
      }

      if (window != null && window.windowAnimation != null)
			{
				window.windowAnimation.UpdateAnimationComponent();
			}
		}
	}
}
