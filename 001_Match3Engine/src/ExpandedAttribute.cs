/*
 * A property attribute that carries a hideName flag, set through its optional constructor
 * argument.
 */
using UnityEngine;

public class ExpandedAttribute : PropertyAttribute {
    public bool hideName;

    public ExpandedAttribute() {
    }

    public ExpandedAttribute( bool hideName ) {
        this.hideName = hideName;
    }
}
