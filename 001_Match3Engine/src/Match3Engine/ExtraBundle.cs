/*
 * Plain data holder derived from Goods: nine integer counts, one float time amount and a package
 * index, with no logic of its own.
 */
namespace Match3Engine
{
    public class ExtraBundle : Goods
    {
        public int MovesCount;
        public float TimeAdd;
        public int BombsCount;
        public int DynamiteCount;
        public int WarheadsCount;
        public int MegaBombCount;
        public int DepthBombCount;
        public int LightningCount;
        public int HammerCount;
        public int SwapCount;
        
        public int PackageIndex;
    }
}
