/*
 * Lets a child object tell its parent that it was clicked.
 */
using UnityEngine;

public interface IParentHandle
{
    void OnChildClick();
}
