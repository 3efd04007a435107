/*
 * Editor-creatable asset, made from the Scriptable Objects menu, that stores a serialized list of
 * MechanicBundleVersionConnect entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "M3MechanicsCompability",
                            menuName = "Scriptable Objects/M3MechanicsCompability")]
public class M3MechanicsCompability : ScriptableObject
{
  public List<MechanicBundleVersionConnect> list;
}
