/*
 * Carries the four attribute values returned after adding a property, copied into the tower state.
 */
using UnityEngine;

public class AddPropertyCtrl
{
    public int artifice;

    public int strength;

    public int intelligence;

    public int energy;
}
