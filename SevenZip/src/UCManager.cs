/*
 * Adds no fields or methods; it acts just as SDKPlatformBase does.
 */
using UnityEngine;

public class UCManager : SDKPlatformBase
{
}
