/*
 * An empty class whose only behaviour is what SDKPlatformBase gives it.
 */
using UnityEngine;

public class XiaoMiManager : SDKPlatformBase
{
}
