using UnityEngine;

namespace BRIVONOR
{
/// <summary>
/// Random numbers for game code. Range leaves out its upper bound, as Random.Range does for ints.
/// </summary>
public static class ERandom
{
    public static int Range(int min, int max)
    {
        return Random.Range(min, max);
    }
}
}
