/*
 * Treats a 32-bit int as a set of layer bits 0 to 31. The constructor, AddLayer, RemoveLayer and
 * Invert change that one value, and the last three return this so calls can be chained.
 */
using UnityEngine;

namespace Match3Engine
{
  public class Mask
  {
    const int ALL_LAYERS = -1;

    int _mask = 0;

    public Mask (params int[] layers)
    {
      _mask = GetBitMask (layers);
    }

    public bool HasLayer (int layer)
    {
      // The layer is not range-checked here. C# keeps only the low five bits of a shift count, so
      // layer 33 tests bit 1.
      return ((_mask & (1 << layer)) != 0);
    }

    public Mask AddLayer (int layer)
    {
      if (layer < 0 || layer > 31)
      {
        Debug.LogError ("Layer out of range [0-31]");
        return this;
      }
      _mask |= (1 << layer);
      return this;
    }

    public Mask RemoveLayer (int layer)
    {
      if (layer < 0 || layer > 31)
      {
        Debug.LogError ("Layer out of range [0-31]");
        return this;
      }
      _mask &= ~(1 << layer);
      return this;
    }

    public Mask Invert ()
    {
      // Flips all 32 bits, so an empty mask becomes -1 and contains every layer.
      _mask = ~_mask;
      return this;
    }

    public static int GetBitMask (params int[] layers)
    {
      int mask = 0;
      // Reads at most the first 32 entries and skips out-of-range ones; for example, layers (0, 3,
      // 40) give 1 | 8 = 9.
      int numLayers = Mathf.Min (32, layers.Length);
      for (int l = 0; l < numLayers; ++l)
      {
        if (layers[l] < 0 || layers[l] > 31)
          continue;
        mask |= (1 << layers[l]);
      }
      return mask;
    }
  }
}
