/*
 * Property attribute carrying a public array of field names as strings.
 */
using UnityEngine;

public class StringArrayAttribute : PropertyAttribute {
    public string[] fieldNames;
}
