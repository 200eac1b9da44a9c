/// <summary>
/// Small shared helpers.
/// </summary>
public static class Common
{
    /// <summary>
    /// A random int from 0 to max - 1.
    /// </summary>
    public static int RandomValue(int max)
    {
        return UnityEngine.Random.Range(0, max);
    }
}
