/*
 * A component with no behaviour beyond an empty public constructor.
 */
using UnityEngine;
 

public class NcDisableDelayActive : MonoBehaviour
{
    public NcDisableDelayActive()
    { 
    }
}
