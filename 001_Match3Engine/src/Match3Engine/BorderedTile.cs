/*
 * Picks the corner border sprites for a tile from which of its neighbours are set. Callers fill
 * Env with neighbour flags, and UpdateState turns them into one sprite choice per corner.
 * UpdateState ORs the set flags of each corner's neighbours, found in Utils.GroundBorderNears,
 * into a mask. It then looks that mask up in Utils.GroundBorderMasks, and the position it finds
 * selects the sprite. Awake must run before UpdateState, because Env and borderSprites are created
 * there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
  public class BorderedTile : MonoBehaviour
  {
    /// <summary>
    /// Sprite-array indices for the field-border case: when the mask matches entry 3, the parent
    /// renderer gets sprite 1 and a cloned child renderer gets sprite 4.
    /// </summary>
    private const int ADD_INDEX_BORDER = 3;
    private const int ADD_INDEX_PARENT = 1;
    private const int ADD_INDEX_CHILD  = 4;

    /// <summary>
    /// Keys are neighbour flags that get ORed into masks. Every key listed in
    /// Utils.GroundBorderNears must be present, because UpdateState reads Env[i] directly and a
    /// missing key throws.
    /// </summary>
    public Dictionary<int, bool> Env;

    public Sprite[] lbBorderSprites;
    public Sprite[] ltBorderSprites;
    public Sprite[] rbBorderSprites;
    public Sprite[] rtBorderSprites;
    /// <summary>
    /// Indexed by casting Utils.TileBorder to int, so the array order must follow that enum.
    /// </summary>
    public SpriteRenderer[] borders;

    /// <summary>
    /// hash:
    ///  1 2 4
    /// 10 x 40
    /// 80 20 100
    /// </summary>
    protected Dictionary<Utils.TileBorder, Sprite[]> borderSprites;
    /// <summary>
    /// Starts at -1, so the first UpdateState call with any non-negative mask goes ahead and draws.
    /// </summary>
    private int _prevEnvMask = -1;
    /// <summary>
    /// One extra renderer per corner, kept so that later calls can reuse or destroy it.
    /// </summary>
    private readonly Dictionary<Utils.TileBorder, SpriteRenderer> _addedChildren = new Dictionary<Utils.TileBorder, SpriteRenderer>();

    /// <summary>
    /// The null check covers a child already destroyed elsewhere; the entry is removed either way.
    /// </summary>
    private void RemoveAddedChild(Utils.TileBorder border)
    {
      SpriteRenderer child;
      if (_addedChildren.TryGetValue(border, out child))
      {
        if (child != null)
        {
          Destroy(child.gameObject);
        }
        _addedChildren.Remove(border);
      }
    }

    /// <summary>
    /// The dictionary keeps the arrays assigned at Awake time, so assigning a new array to a sprite
    /// field later does not change what UpdateState uses.
    /// </summary>
    private void Awake()
    {
      Env = new Dictionary<int, bool>(8);
      borderSprites = new Dictionary<Utils.TileBorder, Sprite[]>()
      {
        { Utils.TileBorder.LeftTop, ltBorderSprites },
        { Utils.TileBorder.LeftBottom, lbBorderSprites },
        { Utils.TileBorder.RightTop, rtBorderSprites },
        { Utils.TileBorder.RightBottom, rbBorderSprites },
      };
    }

    /// <summary>
    /// ORs the keys whose value is true; for example, keys 1 and 4 set to true give 5.
    /// </summary>
    private int GetEnvMask()
    {
      int mask = 0;
      foreach (var kvp in Env)
      {
        if (kvp.Value)
        {
          mask = mask | kvp.Key;
        }
      }
      return mask;
    }

    public virtual void UpdateState(bool isFieldBorder = false)
    {
      int envMask = 0;
      int curEnvMask = GetEnvMask();
      // Returns early when the overall mask is unchanged, so a call that changes only
      // isFieldBorder does not redraw.
      if (curEnvMask != _prevEnvMask)
      {
        _prevEnvMask = curEnvMask;
      }
      else
      {
        return;
      }
      foreach (var borderNears in Utils.GroundBorderNears)
      {
        var border = borderNears.Key;
        var nears = borderNears.Value;

        //make mask of all nears
        envMask = 0;
        // Only the neighbours listed for this corner add to its mask.
        foreach (var i in nears)
        {
          if (Env[i])
          {
            envMask = envMask | i;
          }
        }

        //define appropriate border sprite by mask
        var masks = Utils.GroundBorderMasks[border];
        // The position of the mask in the array is the sprite index; -1 means this corner shows no
        // border.
        var index = Array.IndexOf(masks, envMask);
        var sprRenderer = borders[(int)border];
        if (index >= 0)
        {
          sprRenderer.enabled = true;
          if (isFieldBorder && index == ADD_INDEX_BORDER)
          {
            SpriteRenderer childSprRenderer;
            if (!_addedChildren.TryGetValue(border, out childSprRenderer) || childSprRenderer == null)
            {
              // The clone is parented to the corner renderer, and its scale and position are reset
              // so it sits exactly over it.
              childSprRenderer = Instantiate(sprRenderer, sprRenderer.transform);
              _addedChildren[border] = childSprRenderer;
            }
            childSprRenderer.transform.localScale = new Vector3(1, 1, 1);
            childSprRenderer.transform.localPosition = new Vector3(0, 0, 0);
            childSprRenderer.sprite = borderSprites[border][ADD_INDEX_CHILD];
            sprRenderer.sprite = borderSprites[border][ADD_INDEX_PARENT];
          }
          else
          {
            // Every case except the field-border one drops any child left over from an earlier
            // call.
            RemoveAddedChild(border);
            sprRenderer.sprite = borderSprites[border][index];
          }
        }
        else
        {
          RemoveAddedChild(border);
          sprRenderer.enabled = false;
        }
      }
    }
  }
}
