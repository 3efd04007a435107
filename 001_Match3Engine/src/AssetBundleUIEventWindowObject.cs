/// <summary>
/// Serializable asset-bundle component bound to BaseDialog, adding no members of its own.
/// </summary>
[System.Serializable]
public class AssetBundleUIEventWindowObject : AssetBundleComponent<BaseDialog>
{
}
