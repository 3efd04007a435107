/*
 * Finds which triangles of a mesh show at least one opaque texel on screen by rasterizing the mesh
 * in software through a camera. It then creates a new object whose mesh keeps only those triangles
 * and the vertices they use. Optimize runs the visibility pass first and passes its per-triangle
 * flags to the rebuild. The pass also writes its colour, alpha and depth buffers to PNG files.
 * Triangles are drawn in depth order, and an alpha buffer, not a depth test, decides whether a
 * later triangle can still claim a pixel.
 */
using System;
using UnityEngine;
using System.IO;
using System.Linq;

[RequireComponent(typeof(MeshFilter))]
public class MeshOptimizer : MonoBehaviour
{
    /// <summary>
    /// Pairs a triangle index with the world Z of its first vertex, which is the key used to sort
    /// triangles.
    /// </summary>
    private struct TriangleData
    {
        public readonly int index;
        public readonly float zValue;

        public TriangleData(int pIndex, float value)
        {
            index = pIndex;
            zValue = value;
        }
    }

    [SerializeField] private Camera _targetCamera;
    [SerializeField] private Mesh _targetMesh;
    [SerializeField] private Texture2D _targetTexture;
    /// <summary>
    /// Texels whose alpha (0 to 255) is below this value are treated as transparent and ignored.
    /// </summary>
    [SerializeField] private int _alphaCutout;
    /// <summary>
    /// Once a pixel holds an alpha above this value, later triangles can no longer claim it.
    /// </summary>
    [SerializeField] private int _alphaStable;

    [ContextMenu("Optimize")]
    public void Optimize()
    {
        var trianglesVisibility = GetTrianglesVisibility();

        Optimize(trianglesVisibility);
    }

    private bool[] GetTrianglesVisibility()
    {
        // One depth slot per camera pixel, filled with float.MaxValue to mark it empty; the depth
        // PNG writer skips such pixels.
        var zBuffer = new float[_targetCamera.pixelWidth, _targetCamera.pixelHeight];

        for (var x = 0; x < zBuffer.GetLength(0); x++)
        {
            for (var y = 0; y < zBuffer.GetLength(1); y++)
            {
                zBuffer[x, y] = float.MaxValue;
            }
        }

        // Pixels are read as Color32, so alpha is a byte from 0 to 255, on the same scale as the
        // two thresholds.
        var colors = _targetTexture.GetPixels32();
        var colorBuffer = new Color[_targetCamera.pixelWidth, _targetCamera.pixelHeight];
        var alphaBuffer = new float[_targetCamera.pixelWidth, _targetCamera.pixelHeight];

        var vertices = _targetMesh.vertices;
        var zCoordOriginal = new float[vertices.Length];

        for (var i = 0; i < vertices.Length; i++)
        {
            // Each vertex is moved to world space, its world Z is saved for sorting and depth, and
            // then it is replaced by its screen position in pixels.
            vertices[i] = transform.TransformPoint(vertices[i]);
            zCoordOriginal[i] = vertices[i].z;
            vertices[i] = _targetCamera.WorldToScreenPoint(vertices[i]);
        }

        var trianglesCount = _targetMesh.triangles.Length / 3;
        var trianglesData = new TriangleData[trianglesCount];

        for (int i = 0; i < trianglesCount; i++)
        {
            // The Z of the triangle's first vertex stands for the whole triangle.
            var index = _targetMesh.triangles[i * 3];
            trianglesData[i] = new TriangleData(i, zCoordOriginal[index]);
        }

        // Sorting by ascending world Z lets triangles with smaller Z claim pixels first, which
        // treats smaller Z as nearer the camera.
        Array.Sort(trianglesData, (x, y) => x.zValue.CompareTo(y.zValue));

        var trianglesVisibility = new bool[trianglesCount];
        for (int i = 0; i < trianglesData.Length; i++)
        {
            var index = trianglesData[i].index;
            var i0 = _targetMesh.triangles[index * 3 + 0];
            var i1 = _targetMesh.triangles[index * 3 + 1];
            var i2 = _targetMesh.triangles[index * 3 + 2];

            var v0 = vertices[i0];
            var v1 = vertices[i1];
            var v2 = vertices[i2];

            var t0 = _targetMesh.uv[i0];
            var t1 = _targetMesh.uv[i1];
            var t2 = _targetMesh.uv[i2];

            //  Mathf.CeilToInt() fix for outline face

            var xMin = Mathf.RoundToInt(Mathf.Min(v0.x, v1.x, v2.x));
            // The minimum is rounded and the maximum rounded up, and the loops stop before the
            // maximum, so x from 3.2 to 7.6 covers pixels 3 through 7.
            var xMax = Mathf.CeilToInt(Mathf.Max(v0.x, v1.x, v2.x));

            var yMin = Mathf.RoundToInt(Mathf.Min(v0.y, v1.y, v2.y));
            var yMax = Mathf.CeilToInt(Mathf.Max(v0.y, v1.y, v2.y));

            // Clamping keeps the box inside the buffers, so a triangle that is partly off screen
            // is rasterized only where it falls on screen.
            xMin = Mathf.Max(xMin, 0);
            xMax = Mathf.Min(xMax, zBuffer.GetLength(0));
            yMin = Mathf.Max(yMin, 0);
            yMax = Mathf.Min(yMax, zBuffer.GetLength(1));

            // Every pixel of the triangle records this first-vertex Z, not an interpolated depth.
            var z0 = zCoordOriginal[i0];

            // Twice the signed screen area; the weights below are divided by it so that they sum
            // to one.
            var area = EdgeFunction(v0, v1, v2);

            for (var x = xMin; x < xMax; x++)
            {
                for (var y = yMin; y < yMax; y++)
                {
                    var pixel = new Vector2(x, y);

                    // Each weight is the edge function against the opposite edge; all three are
                    // non-negative only for pixels inside or on the edge of a triangle with the
                    // winding this sign test accepts, so triangles wound the other way fill no
                    // pixels.
                    var w0 = EdgeFunction(v1, v2, pixel);
                    var w1 = EdgeFunction(v2, v0, pixel);
                    var w2 = EdgeFunction(v0, v1, pixel);

                    if (w0 >= 0 && w1 >= 0 && w2 >= 0)
                    {
                        // For v0 (0,0), v1 (0,4) and v2 (4,0) the area is 16, and pixel (1,1) gets
                        // 8, 4 and 4, which gives weights 0.5, 0.25 and 0.25.
                        w0 /= area;
                        w1 /= area;
                        w2 /= area;

                        // The UV is interpolated with the weights, scaled to texel coordinates,
                        // rounded and clamped, then looked up in the row-major pixel array at x +
                        // width * y.
                        var uv = w0 * t0 + w1 * t1 + w2 * t2;
                        var uvPixel = new Vector2(uv.x * _targetTexture.width, uv.y * _targetTexture.height);
                        var uXPixel = Mathf.Clamp(Mathf.RoundToInt(uvPixel.x), 0, _targetTexture.width - 1);
                        var uYPixel = Mathf.Clamp(Mathf.RoundToInt(uvPixel.y), 0, _targetTexture.height - 1);
                        var color = colors[uXPixel + _targetTexture.width * uYPixel];

                        // A transparent texel neither marks the triangle visible nor blocks the
                        // pixel.
                        if (color.a < _alphaCutout)
                        {
                            continue;
                        }

                        // A pixel already covered by a texel above _alphaStable hides this one; a
                        // pixel at or below that level is overwritten by the next triangle that
                        // passes the cutout.
                        if (alphaBuffer[x, y] > _alphaStable)
                        {
                            continue;
                        }

                        // One surviving pixel is enough to keep the whole triangle.
                        trianglesVisibility[index] = true;
                        zBuffer[x, y] = z0;
                        colorBuffer[x, y] = color;
                        alphaBuffer[x, y] = color.a;
                    }
                }
            }
        }

        Debug.LogFormat("Triangles visible: {0} from {1}", trianglesVisibility.Count(x => x), trianglesCount);

        WriteColorBufferToPng(colorBuffer);
        WriteAlphaBufferToPng(alphaBuffer);
        WriteZBufferToPng(zBuffer);

        return trianglesVisibility;
    }

    /// <summary>
    /// Builds a compact mesh. It keeps the index triples of visible triangles and renumbers the
    /// vertices they use in their original order. It copies those vertices' positions, UVs and
    /// colours, remaps the indices, and places the result on a new GameObject.
    /// </summary>
    private void Optimize(bool[] trianglesVisibility)
    {
        //  Get new triangles.
        var newTriangles = new System.Collections.Generic.List<int>();

        for (int i = 0, li = trianglesVisibility.Length; i < li; i++)
        {
            if (trianglesVisibility[i])
            {
                newTriangles.Add(_targetMesh.triangles[i * 3 + 0]);
                newTriangles.Add(_targetMesh.triangles[i * 3 + 1]);
                newTriangles.Add(_targetMesh.triangles[i * 3 + 2]);
            }
        }

        //  Get whole verticies count.
        //  Pooling verts.
        var poolingVertsCount = new bool[_targetMesh.vertexCount];
        for (var i = 0; i < newTriangles.Count; i++)
        {
            poolingVertsCount[newTriangles[i]] = true;
        }

        // This is the number of distinct vertices referenced by the kept triangles, and it sets
        // the size of the compact arrays.
        var wholeVertsCount = poolingVertsCount.Count(x => x);

        var validVertsCount = 0;
        var wholeToValidVertIndex = new int[_targetMesh.vertexCount];
        Vector3[] ValidVertsVertices = new Vector3[wholeVertsCount];
        Vector3[] vertices = _targetMesh.vertices;
        Vector2[] ValidVertsVerticesUVs = new Vector2[wholeVertsCount];
        Vector2[] uvs = _targetMesh.uv;
        Color[] ValidVertsColors = new Color[wholeVertsCount];
        Color[] colors = _targetMesh.colors;

        for (int i = 0; i < poolingVertsCount.Length; i++)
        {
            if (poolingVertsCount[i] == true)
            {
                // Maps old indices to new ones: if only vertices 2, 5 and 9 are used, they become
                // 0, 1 and 2. Entries for unused vertices stay 0 but are never read, because every
                // kept index was flagged.
                wholeToValidVertIndex[i] = validVertsCount;
                ValidVertsVertices[validVertsCount] = vertices[i];
                ValidVertsVerticesUVs[validVertsCount] = uvs[i];
                if (colors.Length > 0)
                {
                    ValidVertsColors[validVertsCount] = colors[i];
                }
                validVertsCount++;
            }
        }

        var triangels = newTriangles.ToArray();
        for (int i = 0, li = triangels.Length; i < li; i++)
        {
            triangels[i] = wholeToValidVertIndex[triangels[i]];
        }

        var optimizedMesh = new Mesh();

        optimizedMesh.Clear();
        optimizedMesh.vertices = ValidVertsVertices;
        optimizedMesh.uv = ValidVertsVerticesUVs;
        if (colors.Length > 0)
        {
            optimizedMesh.colors = ValidVertsColors;
        }
        optimizedMesh.triangles = triangels;

        // The new object receives only a MeshFilter and this object's position, not its rotation,
        // scale or parent.
        var newGameObject = new GameObject();
        newGameObject.transform.position = transform.position;
        newGameObject.AddComponent<MeshFilter>().sharedMesh = optimizedMesh;
    }


    /// <summary>
    /// Twice the signed area of the triangle v0, v1, p; its sign tells which side of the line v0–v1
    /// the point lies on, and it is zero on the line.
    /// </summary>
    private float EdgeFunction(Vector2 v0, Vector2 v1, Vector2 p)
    {
        return (p.x - v0.x) * (v1.y - v0.y) - (p.y - v0.y) * (v1.x - v0.x);
    }

    /// <summary>
    /// Saves the colour buffer at camera resolution; pixels that were never drawn keep the default
    /// Color, which is transparent black.
    /// </summary>
    private void WriteColorBufferToPng(Color[,] colorBuffer)
    {
        var width = _targetCamera.pixelWidth;
        var height = _targetCamera.pixelHeight;

        var texture = new Texture2D(width, height);
        for (var x = 0; x < colorBuffer.GetLength(0); x++)
        {
            for (var y = 0; y < colorBuffer.GetLength(1); y++)
            {
                texture.SetPixel(x, y, colorBuffer[x, y]);
            }
        }

        texture.Apply(false);

        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes("Assets/@temp/MeshOptimizer/output.png", bytes);
        DestroyImmediate(texture);
    }

    private void WriteAlphaBufferToPng(float[,] alphaBuffer)
    {
        var width = _targetCamera.pixelWidth;
        var height = _targetCamera.pixelHeight;

        var texture = new Texture2D(width, height);
        for (var x = 0; x < alphaBuffer.GetLength(0); x++)
        {
            for (var y = 0; y < alphaBuffer.GetLength(1); y++)
            {
                // Stored alpha ranges from 0 to 255, so dividing by 255 maps it to a 0 to 1 grey
                // level; pixels that were never drawn come out black.
                var alpha = alphaBuffer[x, y] / 255;
                var color = new Color(alpha, alpha, alpha);
                texture.SetPixel(x, y, color);
            }
        }

        texture.Apply(false);

        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes("Assets/@temp/MeshOptimizer/output_a.png", bytes);
        DestroyImmediate(texture);
    }

    private void WriteZBufferToPng(float[,] zBuffer)
    {
        var width = _targetCamera.pixelWidth;
        var height = _targetCamera.pixelHeight;
        // The first pass finds the depth range of drawn pixels and ignores empty ones.
        var min = float.MaxValue;
        var max = float.MinValue;

        for (var x = 0; x < zBuffer.GetLength(0); x++)
        {
            for (var y = 0; y < zBuffer.GetLength(1); y++)
            {
                if (zBuffer[x, y] < float.MaxValue)
                {
                    if (zBuffer[x, y] < min)
                    {
                        min = zBuffer[x, y];
                    }

                    if (zBuffer[x, y] > max)
                    {
                        max = zBuffer[x, y];
                    }
                }
            }
        }

        var texture = new Texture2D(width, height);
        for (var x = 0; x < zBuffer.GetLength(0); x++)
        {
            for (var y = 0; y < zBuffer.GetLength(1); y++)
            {
                if (zBuffer[x, y] < float.MaxValue)
                {
                    // Depth is normalised to that range and inverted, so the smallest Z is white
                    // and the largest black; empty pixels are never set.
                    var alpha = 1 - Mathf.InverseLerp(min, max, zBuffer[x, y]);
                    var color = new Color(alpha, alpha, alpha);
                    texture.SetPixel(x, y, color);
                }
            }
        }

        texture.Apply(false);

        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes("Assets/@temp/MeshOptimizer/outputz.png", bytes);
        DestroyImmediate(texture);
    }
}
