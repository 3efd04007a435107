/*
 * Unit that exposes a parameterless Update method.
 */
using UnityEngine;

public interface IUpdateableUnit
{
    void Update();
}
