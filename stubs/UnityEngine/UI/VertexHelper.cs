// Stand-in for the Unity engine's VertexHelper and mesh effects: the vertices and triangles that a
// graphic builds and that its effects change; the mesh is not drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> _verts = new List<UIVertex>();
        private readonly List<int> _indices = new List<int>();

        public int currentVertCount { get { return _verts.Count; } }

        public void Clear()
        {
            _verts.Clear();
            _indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _verts[i]; }

        public void SetUIVertex(UIVertex vertex, int i) { _verts[i] = vertex; }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = _verts.Count;
            for (int i = 0; i < 4; i++) _verts.Add(verts[i]);
            _indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
        }

        // A quad from (x0, y0) to (x1, y1), its corners in the engine's order: bottom left, top left, top
        // right, bottom right.
        internal void AddQuad(float x0, float y0, float x1, float y1, Color32 color)
        {
            var quad = new UIVertex[4];
            for (int i = 0; i < 4; i++)
            {
                quad[i] = UIVertex.simpleVert;
                quad[i].color = color;
            }
            quad[0].position = new Vector3(x0, y0);
            quad[1].position = new Vector3(x0, y1);
            quad[2].position = new Vector3(x1, y1);
            quad[3].position = new Vector3(x1, y0);
            AddUIVertexQuad(quad);
        }

        // The triangles as a stream of vertices, three a triangle.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in _indices) stream.Add(_verts[i]);
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null) graphic.SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            if (graphic != null) graphic.SetVerticesDirty();
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
