/*
 * Keeps one UI element per photo fragment and refreshes each element's position and sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPhotoFragmentsContainer : UIContainer<UIPhotoFragment, PhotoFragment>
{
  protected override string GetKey (PhotoFragment origin)
  {
    // The fragment Id as text is the key for each element.
    return origin.Id.ToString ();
  }

  public void UpdateContainer (IEnumerable<PhotoFragment> fragments)
  {
    foreach (PhotoFragment e in fragments) {
      // Fragments already present are skipped, and absent ones are not removed here.
      if (!Contains (e)) {
        Add (e, false);
      }
    }

    // Refreshes every element, old and new.
    Foreach ((x) => {
      x.UpdateFragment ();
    });
  }
}
