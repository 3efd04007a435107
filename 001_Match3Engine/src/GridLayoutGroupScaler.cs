/*
 * Keeps a reference resolution and reference cell size for the GridLayoutGroup fetched in Awake,
 * and reads the main display's system resolution. Scale derives, per axis, the ratio of reference
 * resolution to reference cell size.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class GridLayoutGroupScaler : MonoBehaviour
{
    public Vector2 ReferenceResolution;
    public Vector2 ReferenceCellSize;

    private GridLayoutGroup _grid;
    private void Awake()
    {
        _grid = GetComponent<GridLayoutGroup>();
    }

    private Vector2 GetResolution
    {
        get { return new Vector2(Display.main.systemWidth, Display.main.systemHeight); }
    }

    public void Scale()
    {
        float wScale = ReferenceResolution.x / ReferenceCellSize.x;
        float hScale = ReferenceResolution.y / ReferenceCellSize.y;
    }
}
