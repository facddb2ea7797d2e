using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds scene 0 with the example's own builder and drives it with the example's commands.
public abstract class SceneTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(Output);
        Classroom.Paced = false;
        Physics.gravity = new Vector3(0, -9.81f, 0);
        Run("up 0", "up 1", "mouse 400 300");
        Classroom.Setup();
        Run("frames 1");
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Classroom.Run(command);
    }

    protected static GameObject Find(string name) => Engine.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    // The ball sits at the screen centre: the first click picks it up, the second throws it.
    protected static void ThrowBall() => Run("down 0", "frames 1", "up 0", "down 0", "frames 1", "up 0");

    // Runs frames one at a time and gathers every ammo object that a student has thrown.
    protected static List<GameObject> ThrownAmmo(int frames)
    {
        var seen = new List<GameObject>();
        for (int i = 0; i < frames; i++)
        {
            Run("frames 1");
            seen.AddRange(UnityEngine.Object.FindObjectsOfType<BaseSelectable>().Select(s => s.gameObject).Where(g => g.name.StartsWith("Ammo_")).Except(seen));
        }
        return seen;
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");
}
