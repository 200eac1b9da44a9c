/*
 * Base for movement components; it holds the root Transform that the component moves.
 */
using UnityEngine;

public class COM {
    public Transform TRoot;
}
