/*
 * Plain special event type with no behavior of its own.
 */
using UnityEngine;

public class RemindersEventItem : SpecialEventItem
{
}
