/*
 * Another Goods subtype that carries only one integer Count.
 */
namespace Match3Engine
{
    public class ReturnLizards : Goods
    {
        public int Count;
    }
}
