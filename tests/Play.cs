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
        try
        {
            foreach (string command in commands)
            {
                string[] w = command.Split(' ');
                if (w[0] == "bonus") Bonus(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
                else Host.Run(command);
            }
        }
        finally { Debug.output = System.Console.Out; }
        return output.ToString().Replace("\r", "");
    }

    /// <summary>Test-only: a VIP bonus the player would have bought ("bonus GetMoreGold 0.5"); the host refuses it.</summary>
    static void Bonus(string field, float value)
    {
        PropertyAdd bonus = GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.m_dPropertyAdd;
        typeof(PropertyAdd).GetField(field).SetValue(bonus, value);
    }

    /// <summary>The value of a TYPE.MEMBER as the host's get prints it.</summary>
    public string Get(string member)
    {
        string[] lines = Run("get " + member).Split('\n');
        return lines[1];
    }
}
