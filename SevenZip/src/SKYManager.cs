/*
 * Declares no members, so it has only what SDKPlatformBase provides.
 */
using UnityEngine;

public class SKYManager : SDKPlatformBase
{
}
