/*
 * Carries no data; this PropertyAttribute only marks fields for an editor drawer.
 */
using UnityEngine;

public class RemovableListAttribute : PropertyAttribute
{
    public RemovableListAttribute()
    {
    }
}
