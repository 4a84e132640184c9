using System.IO;
using UnityEngine;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Runs the commands through the host and gives what was printed beside the last state line.
    public static string Printed(Host host, params string[] commands)
    {
        TextWriter console = System.Console.Out;
        StringWriter printed = new StringWriter();
        System.Console.SetOut(printed);
        try
        {
            foreach (string command in commands)
            {
                printed.WriteLine(host.Run(command));
            }
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return printed.ToString();
    }

    // Ten strokes in step 1, then the session to its end.
    public static string ToResult(Host host)
    {
        host.Run("wait 4.2");
        for (int i = 0; i < 10; i++)
        {
            host.Run("key A");
        }
        return host.Run("wait 160");
    }

    public static Transform Find(Host host, string path)
    {
        return host.scene.panelGuide.transform.Find(path);
    }
}
