/*
 * Runs Program.Main with a single look line as input and checks that the printed screen shows only
 * the login buttons, while the hand behind it is already dealt with Mach-3 and NanoNun first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartedProgramShowsTheLoginWithTheFirstHand()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("look\n"));
        Program.Main();
        string shown = output.ToString();
        Assert.Contains("StartButton \"START\" (button)", shown);
        Assert.Contains("CreditsButton \"CREDITS\" (button)", shown);
        Assert.DoesNotContain("Frontend", shown);
        Assert.DoesNotContain("Disk0", shown);

        CardViz[] hand = GameObject.Find("CardHand").GetComponent<CardHandViz>().cardVizs;
        Assert.Equal("Mach-3", hand[0].getCard().title);
        Assert.Equal("NanoNun", hand[1].getCard().title);
    }
}
