/*
 * Wall piece placed on one side of a slot. Initialize moves it 0.4275 towards that side, half of
 * Constants.SLOT_DISTANCE, and rotates top and bottom walls by -90 degrees.
 */
using UnityEngine;

namespace Match3Engine
{
  public class Wall : Substrate
  {
    public Side wallSide;
    public SpriteRenderer art;

    public void Initialize(Side side)
    {
      wallSide = side;

      // The offset is added to the current position, so a second Initialize call shifts the wall
      // again.
      var move = 0.4275f;
      switch (side)
      {
        case Side.Top:
          transform.position += new Vector3(0f, move, 0f);
          transform.rotation = Quaternion.Euler(0, 0, -90);
          break;

        case Side.Bottom:
          transform.position += new Vector3(0f, -move, 0f);
          transform.rotation = Quaternion.Euler(0, 0, -90);
          break;

        case Side.Right:
          transform.position += new Vector3(move, 0f, 0f);
          break;

        case Side.Left:
          transform.position += new Vector3(-move, 0f, 0f);
          break;
      }
      // Appends the side to the name on every call; for example, "Wall" becomes "Wall_Top".
      name += "_" + side.ToString();
    }
  }
}
