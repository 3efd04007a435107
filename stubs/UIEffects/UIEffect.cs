// Stand-in for the UI Effect add-on (namespace Coffee.UIEffects): its effect component, which changes the
// colours of a graphic's mesh; nothing is drawn. The game imports the namespace and names none of its types.
using UnityEngine.UI;

namespace Coffee.UIEffects
{
    public class UIEffect : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh) { }
    }
}
