/*
 * Goods subtype holding a single integer Count, with no behaviour.
 */
namespace Match3Engine
{
    public class ExtraMoves : Goods
    {
        public int Count;
    }
}
