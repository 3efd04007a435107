/*
 * Builds a flat mesh from the vertices array on demand. Points are scaled by scaleCoef,
 * triangulated from their XY coordinates by Triangulator, assigned to meshFilter and filled with
 * one vertex colour. Setting color re-colours the existing mesh, so GenerateMesh must run first.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class GeneratedMesh : MonoBehaviour {
    private const string MESH_NAME = "GeneratedMesh";
    public MeshFilter meshFilter;
    public Mesh mesh;
    public Vector3[] vertices;
    private Vector3[] _vertices;
    public Color m_color = Color.black;
    public float height = 1f;
    public float width = 1f;
    public float scaleCoef = 1f;

    [ContextMenu("GenerateMesh")]
    void GenerateMesh() {
        _vertices = new Vector3[vertices.Length];
        Vector2[] _points = new Vector2[_vertices.Length];

        for (int i = 0; i < _vertices.Length; i++) {
            _vertices[i] = new Vector3(vertices[i].x, vertices[i].y, vertices[i].z) * scaleCoef;
            // Assigning a Vector3 to a Vector2 drops z, so (1, 0.5, 3) with scaleCoef 2 becomes
            // vertex (2, 1, 6) and point (2, 1).
            _points[i] = _vertices[i];
        }
        mesh = new Mesh();
        mesh.name = GeneratedMesh.MESH_NAME;
        mesh.vertices = _vertices;
        Triangulator tr = new Triangulator(_points);
        int[] t = tr.Triangulate();
        mesh.triangles = t;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        meshFilter.mesh = mesh;
        SetColor();
    }

    public Color color {
        get { return m_color; }
        set {
            m_color = value;
            SetColor();
        }
    }

    /// <summary>
    /// Set mesh color
    /// </summary>
    void SetColor() {
        // One colour per vertex, matching the mesh's vertex count.
        Color[] _cols = new Color[mesh.vertices.Length];
        for (int i = 0; i < _cols.Length; i++) {
            _cols[i] = m_color;
        }
        mesh.colors = _cols;
    }
}
