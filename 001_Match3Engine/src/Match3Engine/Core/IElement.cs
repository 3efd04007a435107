/*
 * Declares an empty interface; implementers take on no members through it.
 */
namespace Match3Engine.Core
{
    public interface IElement
    {
    }
}
