/*
 * Marker property attribute with no members and no data of its own.
 */
using UnityEngine;

public class DisplayWithoutEdit : PropertyAttribute {

}
