/*
 * Instantiates an asset bundle's source object once, at a serialized position and rotation, either
 * at the scene root or under this transform. The triggered flag blocks repeats until ResetTrigger
 * is called. If the source is not available yet, nothing is created and the trigger stays armed.
 */
using UnityEngine;

public class InstantiateAssetBundleComponent : MonoBehaviour
{
    [SerializeField, DropProperty(DropPropertyAttribute.Type.Position)]
    private Vector3 m_position;

    [SerializeField, DropProperty(DropPropertyAttribute.Type.Rotation)]
    private Vector3 m_rotation;

    [SerializeField]
    private AssetBundleGameObject m_gameObject;

    private bool triggered;

    public void InstantiateTrigger()
    {
        if (!triggered)
        {
            if (m_gameObject.GetSource() == null)
            {
                if (ResourceManager.GetGeneralSettings().DebugMode)
                {
                    Debug.Log($"m_gameObject: {m_gameObject.name}");
                }

                return;
            }

            // Rotation is stored as Euler angles in degrees.
            Instantiate(m_gameObject.GetSource(), m_position, Quaternion.Euler(m_rotation));
            triggered = true;
        }

    }

    public void InstantiateAsChildTrigger()
    {
        if (!triggered)
        {
            if (m_gameObject.GetSource() == null)
            {
                if (ResourceManager.GetGeneralSettings().DebugMode)
                {
                    Debug.Log($"m_gameObject: {m_gameObject.name}");
                }

                return;
            }

            var obj = Instantiate(m_gameObject.GetSource(), m_position, Quaternion.Euler(m_rotation));
            // SetParent keeps the world position by default, so m_position stays a world-space
            // position.
            obj.transform.SetParent(transform);

            triggered = true;
        }
    }

    public void ResetTrigger()
    {
        triggered = false;
    }
}
