// Stand-in for the Unity engine's ISerializationCallbackReceiver: the hooks a class implements to run
// before it is serialized and after it is deserialized.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
