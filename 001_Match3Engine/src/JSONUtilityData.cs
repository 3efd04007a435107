/// <summary>
/// A serializable base whose ToString returns the object's serializable fields as JSON through
/// Unity's JsonUtility.
/// </summary>
[System.Serializable]
public class JSONUtilityData
{
    public override string ToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
}
