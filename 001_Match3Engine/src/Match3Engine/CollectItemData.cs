/*
 * Plain data record for one collected item: id, settings name, transform, spawn position, punch
 * direction, flag and sound name.
 */
using UnityEngine;

namespace Match3Engine
{
  public class CollectItemData
  {
    public int id;
    public string mechSettingsName;
    public Transform item;
    public Vector3 bornPos;
    public Vector3 punchDir;
    public bool simple;
    public string onCollectSound;
  }
}
