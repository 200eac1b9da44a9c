/*
 * An empty subclass: every behaviour it has comes from SDKPlatformBase.
 */
using UnityEngine;

public class TBTManager : SDKPlatformBase
{
}
