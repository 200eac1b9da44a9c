/*
 * Declares nothing of its own, so SDKPlatformBase alone defines its behaviour.
 */
using UnityEngine;

public class WanDouJiaManager : SDKPlatformBase
{
}
