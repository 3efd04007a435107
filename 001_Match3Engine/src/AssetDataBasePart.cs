/*
 * Event part that exposes a serialized asset database so callers can look up assets by string id.
 */
using UnityEngine;



using Assets.Scripts.Cutscene;



[NodeGroup("AssetDataBase")]
public class AssetDataBasePart : EventPart

{

    [SerializeField]

    private AssetDatabaseScriptableObject _assetDatabase;



    public override void OnInit() { }



    public object GetAsset(string name)

    {

        return _assetDatabase.GetAssetById(name);

    }

}
