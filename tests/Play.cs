using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs host commands on a new run and returns what they printed.</summary>
public class Play
{
    public readonly Host Host = new Host();

    public string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Debug.output = output;
        try { Host.RunFile(commands); }
        finally { Debug.output = System.Console.Out; }
        return output.ToString().Replace("\r", "");
    }

    /// <summary>The value of a TYPE.MEMBER as the host's get prints it.</summary>
    public string Get(string member)
    {
        string[] lines = Run("get " + member).Split('\n');
        return lines[1];
    }
}
