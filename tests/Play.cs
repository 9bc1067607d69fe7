using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene on its own prefs file, loaded by example/'s Scene, with what the game prints
/// captured.
/// </summary>
public sealed class Play : IDisposable
{
    private readonly string prefs;
    private readonly StringWriter output = new StringWriter();

    public Scene Scene { get; private set; }
    public string Output { get { return output.ToString(); } }

    public Play(string savedPrefs = "")
    {
        prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, savedPrefs);
        Console.SetOut(output);
        Scene = new Scene(prefs);
    }

    public void Click(string target, object argument = null)
    {
        Scene.Run("click " + target + " " + argument);
    }

    /// <summary>
    /// Restarts the game on the prefs it saved.
    /// </summary>
    public void Restart()
    {
        Scene.Dispose();
        Scene = new Scene(prefs);
    }

    /// <summary>
    /// Starts a round on a landmark, past the first-game selection and the tutorial.
    /// </summary>
    public void StartRound(int build = 0)
    {
        GamePreferences.Instance.FirstGame = 1;
        GamePreferences.Instance.Tutorial = 0;
        GamePreferences.Instance.BuildIndex = build;
        Click("UIController.OnClickPlay");
    }

    /// <summary>
    /// Drops the moving part once its offset from the part below passes the check.
    /// </summary>
    public float DropWhen(Func<float, bool> offsetOk)
    {
        for (int frame = 0; frame < 600 && !offsetOk(Offset); frame++)
            Scene.Frame();
        float offset = Offset;
        Click("UIController.OnClickGameButton");
        return offset;
    }

    public float DropClean()
    {
        return DropWhen(d => Math.Abs(d) <= 0.06f);
    }

    /// <summary>
    /// Misses by more than 2 until the part is too narrow, then lets the top fall.
    /// </summary>
    public void EndRound()
    {
        while (!Building.Instance.top.activeSelf)
            DropWhen(d => Math.Abs(d) > 2.0f);
        Scene.Wait(2.1f);
    }

    public static STATUS Status
    {
        get { return (STATUS)GameController.Instance.GameStatus; }
    }

    public float Offset
    {
        get { return Scene.MovingPart.localPosition.x - Scene.PlacedPart.localPosition.x; }
    }

    public void Dispose()
    {
        Scene.Dispose();
        File.Delete(prefs);
    }
}
