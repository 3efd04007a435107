/*
 * Common message base: eid routes the event, and ToString serializes the whole object to JSON for
 * sending, subclass fields included.
 */
using System;
using UnityEngine;

namespace WSocket {
  [Serializable]
  public class BaseEventDTO {
    public string eid;
    public long time;
    public string uid;
    
    public BaseEventDTO (string eid) {
      this.eid = eid;
    }

    public override string ToString() {
      return JsonUtility.ToJson(this);
    }
  }
}
