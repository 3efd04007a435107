/*
 * Holds one prefab for a location and instantiates it as a child on request. It needs loading only
 * when it has no child yet. For a positive locationIndex, it also needs the current quest chapter
 * to be at that location. Disabling the component destroys the first child, so the prefab can be
 * instantiated again later.
 */
using Assets.Scripts.Quests;
using UnityEngine;

public class LocationAsset : BaseLocationAsset
{
    public string assetName;

    public int locationIndex;

    private Object _obj;

    private bool _haveWorkerInstance;

    public void InstantiateObj()
    {
        // The flag prevents duplicate instances. Only ClearObject resets it, when it destroys a
        // child.
        if (!_haveWorkerInstance && _obj != null)
        {
            Instantiate(_obj, transform, false);
            _haveWorkerInstance = true;
        }
    }

    private void OnDisable()
    {
        ClearObject();
    }

    public override bool NeedLoad()
    {
        return transform.childCount == 0 && CheckLocationIndex();
    }

    private bool CheckLocationIndex()
    {
        // A zero or negative index means the asset is wanted in every location.
        if (locationIndex <= 0)
        {
            return true;
        }

        var currentChapter = MonoSingleton<QuestSystem>.Instance.GetCurrentChapter();
        var currentLocationIndex = currentChapter.LocationIndex;
        return currentLocationIndex == locationIndex;
    }

    public override void PutObject(Object obj)
    {
        if (obj == null)
        {
            Debug.LogError("Asset not found " + assetName, gameObject);
            return;
        }

        _obj = obj;
    }

    public override string GetFullPath()
    {
        return "Assets/Prefabs/CharacterBundles/LocationCharacters/" + assetName + ".prefab";
    }

    public override LoadAssetType GetLoadAssetType()
    {
        return LoadAssetType.GameObject;
    }

    public override void ClearObject()
    {
        if (transform.childCount > 0)
        {
            var child = transform.GetChild(0);
            Destroy(child.gameObject);
            _haveWorkerInstance = false;
        }
    }
}
