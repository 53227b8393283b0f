// Test helper: a fresh world built by host/'s scene, played through host/'s commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly Player player = new Player();
    public readonly StringWriter log = new StringWriter();
    public string screen;

    public Game()
    {
        Console.SetOut(log);
        Scene.Build();
        World.Frame();
        World.Frame();
        screen = World.Screen();
    }

    public CardLibrary Lib => GameObject.Find("Game").GetComponent<CardLibrary>();
    public int Stat(WrinkleNum w) => Lib.pWrinkleNums[(int)w];
    public CardViz Disk(int i) => Lib.cardHandViz.cardVizs[i];
    public string[] Hand => Lib.cardHandViz.cardVizs.Select(d => d.getCard().title).ToArray();
    public static Card CardNamed(string title) => CardLibrary.allCards.First(c => c.title == title);
    public static GameObject Named(string name) => Player.Named(name);

    public string Do(params string[] commands)
    {
        foreach (string c in commands) screen = player.Do(c);
        return screen;
    }

    // The screen line of NAME, or null when the player does not see it.
    public string Line(string name) => screen.Split('\n').FirstOrDefault(l => l == name || l.StartsWith(name + " "));
    public bool Sees(string name) => Line(name) != null;

    public Game ToBoard()
    {
        Do("click StartButton", "press", "press", "press", "press", "click Intro1Button", "press", "click Intro2Button");
        return this;
    }

    // Puts disks 0, 1 and 2 in FRONTEND, BACKEND and HARDWARE, submits each, and draws.
    public Game Turn()
    {
        Do("drag Disk0 Frontend", "drag Disk1 Backend", "drag Disk2 Hardware",
           "click FE_SubmitButton", "click BE_SubmitButton", "click HW_SubmitButton", "click SubmitAllButton");
        return this;
    }

    // From the login to the Liturgy popup, drawing hands until Liturgy is dealt.
    public Game ToLiturgyPopup()
    {
        ToBoard().Turn();
        for (int turn = 0; !Hand.Contains("Liturgy"); turn++)
        {
            Assert.True(turn < 60, "Liturgy never dealt");
            Turn();
        }
        Do("drag Disk" + Array.IndexOf(Hand, "Liturgy") + " Hardware", "drag Spongenun Hardware", "drag Squidbot Hardware", "click HW_SubmitButton");
        return this;
    }

    public string TextOf(string name) => Named(name).GetComponent<Text>().text;
}
