/*
 * Kinds of information: default, pet or plantation.
 */
using UnityEngine;

public enum InformationType
{
    Default,
    Pet,
    Plantation
}
