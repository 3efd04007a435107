/*
 * Marks which triangles of a target mesh are hit by a grid of rays cast toward +Z across a
 * rectangle. It then builds a mesh that keeps only those triangles and assigns it to this object's
 * MeshFilter. DoRaycast must run before Optimize, because Optimize reads the per-triangle flags
 * that DoRaycast fills. The grid flags and spacing that DoRaycast stores also drive the gizmo
 * drawing. ResetRaycast clears only the grid flags, so the gizmos disappear while the triangle
 * flags stay.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class BatchRaycaster : MonoBehaviour
{
    /// <summary>
    /// Area in world XY covered by the ray grid; its min corner is the first grid point and its max
    /// corner the last.
    /// </summary>
    public Rect rect;
    [SerializeField] private float _sphereSize;
    [SerializeField] private int _wCells;
    /// <summary>
    /// _wCells by _hCells rays are cast, with the rect's edges included.
    /// </summary>
    [SerializeField] private int _hCells;
    [SerializeField] private bool _isBatchResultVisible;
    [SerializeField] private Mesh _targetMesh;
    [SerializeField] private int _meshTrianglesCount;
    [SerializeField] private Mesh _optimizedMesh;

    /// <summary>
    /// Per-grid-point hit flags, indexed [column, row]; the array starts empty, so the gizmo loops
    /// draw nothing before the first raycast.
    /// </summary>
    private bool[,] _batchResult = new bool[0, 0];
    /// <summary>
    /// Distance between neighbouring grid points, set by DoRaycast and reused when drawing gizmos.
    /// </summary>
    private Vector2 _snap;
    /// <summary>
    /// One flag per triangle of the target mesh, true if any ray's nearest hit landed on it.
    /// </summary>
    private bool[] _trianglesResults;

    public Mesh GetTargetMesh()
    {
        return _targetMesh;
    }

    public bool[] GetTrianglesResult()
    {
        return _trianglesResults;
    }

    [ContextMenu("Update Trinagles Count")]
    public void UpdateTrinaglesCount()
    {
        _meshTrianglesCount = _targetMesh.triangles.Length / 3;
    }


    [ContextMenu("Do Raycast")]
    public void DoRaycast()
    {
        _meshTrianglesCount = _targetMesh.triangles.Length / 3;
        _batchResult = new bool[_wCells, _hCells];
        _trianglesResults = new bool[_meshTrianglesCount];
        // Dividing by cells minus one places the last point exactly on the far edge: a rect 10
        // wide with 6 cells gives a spacing of 2 and points at 0, 2, 4, 6, 8 and 10.
        _snap.x = rect.width / (_wCells - 1);
        _snap.y = rect.height / (_hCells - 1);

        for (var w = 0; w < _batchResult.GetLength(0); w++)
        {
            for (var h = 0; h < _batchResult.GetLength(1); h++)
            {
                var origin = (Vector3)(rect.min + Vector2.Scale(new Vector2(w, h), _snap));
                // Rays start at z -100 and reach at most 10000 units toward +Z, so only colliders
                // within that span are hit.
                origin.z = -100;
                Ray ray = new Ray(origin, Vector3.forward);

                // Only the nearest hit counts, so a triangle fully behind others stays false.
                // hit.triangleIndex indexes the hit MeshCollider's mesh, so the flags line up with
                // the target mesh only when that collider uses the same mesh.
                if (Physics.Raycast(ray, out var hit, 10000))
                {
                    _batchResult[w, h] = true;
                    _trianglesResults[hit.triangleIndex] = true;
                }
            }
        }
    }
    [ContextMenu("Reset Raycast")]
    public void ResetRaycast()
    {
        _batchResult = new bool[0, 0];
    }

    [ContextMenu("Optimize")]
    public void Optimize()
    {
        // Keeps every vertex, UV and colour of the target mesh and copies only the index triples
        // of triangles flagged by the last raycast, so unused vertices remain in the new mesh.
        var targetMesh = GetTargetMesh();
        var results = GetTrianglesResult();

        var optimizedMesh = new Mesh();

        optimizedMesh.Clear();
        optimizedMesh.vertices = targetMesh.vertices;
        optimizedMesh.uv = targetMesh.uv;
        optimizedMesh.colors = targetMesh.colors;

        var newTriangles = new System.Collections.Generic.List<int>();

        for (int i = 0, li = results.Length; i < li; i++)
        {
            if (results[i])
            {
                // Triangle i occupies indices 3i to 3i+2; for example, triangle 4 uses entries 12,
                // 13 and 14.
                newTriangles.Add(targetMesh.triangles[i * 3 + 0]);
                newTriangles.Add(targetMesh.triangles[i * 3 + 1]);
                newTriangles.Add(targetMesh.triangles[i * 3 + 2]);
            }
        }

        optimizedMesh.triangles = newTriangles.ToArray();

        _optimizedMesh = optimizedMesh;
        
        // The new mesh replaces the mesh on this same object and is also kept in _optimizedMesh.
        GetComponent<MeshFilter>().sharedMesh = _optimizedMesh;
    }

    /// <summary>
    /// Draws the raycast area as a translucent blue box and, when enabled, each grid point as green
    /// for a hit and red for a miss.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0, 0, 1, 0.1f);
        Gizmos.DrawCube(rect.center, rect.size);

        if (_isBatchResultVisible)
        {
            for (var w = 0; w < _batchResult.GetLength(0); w++)
            {
                for (var h = 0; h < _batchResult.GetLength(1); h++)
                {
                    Gizmos.color = _batchResult[w, h] == false ? Color.red : Color.green;
                    Gizmos.DrawSphere((Vector3)(rect.min + Vector2.Scale(new Vector2(w, h), _snap)), _sphereSize);
                }
            }
        }
    }
}
