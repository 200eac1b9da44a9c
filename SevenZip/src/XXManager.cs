/*
 * Has no members; everything it does is inherited from SDKPlatformBase.
 */
using UnityEngine;

public class XXManager : SDKPlatformBase
{
}
