using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Frame stepping shared by the tests; the arena itself comes from the example's Arena.
/// </summary>
public static class Frames
{
    public const float Frame = 0.02f;

    public static void Quiet()
    {
        Host.Log = TextWriter.Null;
    }

    public static void Run(float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end - Frame / 2;)
        {
            Host.Step(Frame);
        }
    }

    public static void RunUntil(System.Func<bool> done, float maxSeconds)
    {
        for (float end = Time.time + maxSeconds; !done() && Time.time < end;)
        {
            Host.Step(Frame);
        }
    }
}
