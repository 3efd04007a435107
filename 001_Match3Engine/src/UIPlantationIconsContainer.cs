/*
 * Keeps at most one status icon per plantation id and chooses its prefab by pour status.
 * AddPlantationIcon creates an icon the first time, replaces it when the status changes, and
 * leaves it alone when the status is unchanged. RemovePlantationIcon destroys the icon and forgets
 * it. New icons are parented under iconsRoot and attached to the plantation's icon anchor.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlantationIconsContainer : MonoBehaviour
{
    public UIPlantationIconNeedWater needWaterStatePrefab;
    public UIPlantationIconGetReward getRewardStatePrefab;
    public Transform iconsRoot;

    private readonly Dictionary<string, UIPlantationIconBase> _icons = new Dictionary<string, UIPlantationIconBase>();
    private Dictionary<PlantElement.PlantPourStatus, UIPlantationIconBase> _prefabs;

    private void Awake()
    {
        // Built in Awake, so icons can be created only after this component has awakened; a status
        // with no prefab entry throws on lookup.
        _prefabs = new Dictionary<PlantElement.PlantPourStatus, UIPlantationIconBase>
        {
            { PlantElement.PlantPourStatus.NeedWater, needWaterStatePrefab },
            { PlantElement.PlantPourStatus.GetReward, getRewardStatePrefab }
        };
    }

    public void AddPlantationIcon(Plantation plantation, PlantElement.PlantPourStatus pourStatus)
    {
        string id = plantation.id;
        if (_icons.ContainsKey(id))
        {
            UIPlantationIconBase currentIcon = _icons[id];

            // The new icon is created and stored before the old one is destroyed.
            if (pourStatus != currentIcon.GetIconType())
            {
                UIPlantationIconBase newIcon = CreatePlantationIcon(pourStatus);
                newIcon.AttachToBuilding(plantation);
                _icons[id] = newIcon;

                DestroyPlantationIcon(currentIcon);
            }
        }
        else
        {
            UIPlantationIconBase icon = CreatePlantationIcon(pourStatus);
            icon.AttachToBuilding(plantation);

            _icons.Add(id, icon);
        }
    }

    public void RemovePlantationIcon(Plantation plantation)
    {
        string id = plantation.id;
        if (_icons.ContainsKey(id))
        {
            UIPlantationIconBase icon = _icons[id];
            _icons.Remove(id);
            DestroyPlantationIcon(icon);
        }
    }

    public UIPlantationIconBase GetIconById(string id)
    {
        return _icons.ContainsKey(id) ? _icons[id] : null;
    }

    private UIPlantationIconBase CreatePlantationIcon(PlantElement.PlantPourStatus pourStatus)
    {
        UIPlantationIconBase icon = Instantiate(_prefabs[pourStatus].gameObject).GetComponent<UIPlantationIconBase>();
        icon.transform.SetParent(iconsRoot, false);
        // Each icon gets this container's rect as its parent rect.
        icon.parentRectTransform = transform as RectTransform;

        MakeDirtyIconsRoot();
        return icon;
    }

    private void DestroyPlantationIcon(UIPlantationIconBase icon)
    {
        Destroy(icon.gameObject);
    }

    private void MakeDirtyIconsRoot()
    {
        // Toggles iconsRoot off and on after each new icon, so its components run their disable
        // and enable hooks.
        iconsRoot.gameObject.SetActive(false);
        iconsRoot.gameObject.SetActive(true);
    }
}
