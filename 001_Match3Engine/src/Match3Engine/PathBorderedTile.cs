using System;
using UnityEngine;

namespace Match3Engine
{
	/// <summary>
	/// Path variant of the corner border logic. It redraws on every call without comparing to the
	/// previous mask, and it matches masks against Utils.PathBorderMasks. It ignores isFieldBorder
	/// and never creates child renderers.
	/// </summary>
	public class PathBorderedTile : BorderedTile
  {
    public override void UpdateState(bool isFieldBorder = false)
    {
      int envMask = 0;
      foreach (var borderNears in Utils.GroundBorderNears)
      {
        var border = borderNears.Key;
        var nears = borderNears.Value;

        //make mask of all nears
        envMask = 0;
        foreach (var i in nears)
        {
          if (Env[i])
          {
            envMask = envMask | i;
          }
        }

        //define appropriate border sprite by mask
        if (borders[(int)border] == null)
        {
          continue;
        }
        var masks = Utils.PathBorderMasks[border];
        var index = Array.IndexOf(masks, envMask);
        if (index >= 0)
        {
          borders[(int)border].enabled = true;
          borders[(int)border].sprite = borderSprites[border][index];
        }
        else
        {
          // The sprite is cleared as well as disabled, so an unmatched corner keeps no stale
          // image.
          borders[(int)border].sprite = null;
          borders[(int)border].enabled = false;
        }
      }
    }
  }
}
