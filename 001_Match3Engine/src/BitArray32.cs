/// <summary>
/// Packs 32 boolean flags into one uint, and the indexer reads or sets the bit at that index, so
/// index 3 uses mask 8.
/// </summary>
public struct BitArray32
{
    public uint Bits;

    public bool this[int index]
    {
        get 
        {
            var bitMask = (uint)1 << index;
            return (this.Bits & bitMask) == bitMask;
        }
        set
        {
            var bitMask = (uint)1 << index;
            if (value)
                this.Bits |= bitMask;
            else
                this.Bits &= ~bitMask;
        }
    }
}
