/*
 * Base class for the test classes: each test starts with Example.Setup, Run feeds typed commands
 * to Example.Run, and Capture returns what they printed by swapping Console.Out for a
 * StringWriter. Parallel runs are off because Console.Out is process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with typed commands, as the program does, and returns what they printed.
public abstract class Play
{
    protected Play() { Example.Setup(); }

    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the console back even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string Run(params string[] commands) { return Capture(() => { foreach (string c in commands) Example.Run(c); }); }

    protected static CharacterControl Fighter(int player) { return (player == 1 ? Game.player1 : Game.player2).GetComponent<CharacterControl>(); }

    protected static string KillPlayer2()
    {
        string output = Run("click Multiplayer", "wait 4.1");
        // Five big shots 3.1 s apart, each past the big cooldown, bring player 2 below zero
        // health.
        for (int i = 0; i < 5; i++) output += Run("press Fire3_P1", "wait 3.1");
        return output;
    }
}
