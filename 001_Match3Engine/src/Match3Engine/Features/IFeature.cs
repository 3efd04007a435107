/*
 * A behaviour added to a board element: set up for its element, then updated each frame.
 */
using Match3Engine.Core;

namespace Match3Engine.Features
{
    public interface IFeature
    {
        void Initialize(IElement iElement);
        void OnUpdate(float dTime);
    }
}
