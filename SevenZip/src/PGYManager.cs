/*
 * Declares no members, so every behaviour is inherited from SDKPlatformBase.
 */
using UnityEngine;

public class PGYManager : SDKPlatformBase
{
}
