/*
 * Single-method command that acts when Execute is called.
 */
using UnityEngine;
public interface ICommand
{
    void Execute();
}
