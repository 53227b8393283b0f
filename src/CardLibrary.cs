/*
 * Holds the inspector-assigned references and shared state for one part of a MonoBehaviour: an
 * escape menu, a popup, three viz components, two character objects, hover flags and counters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public partial class CardLibrary : MonoBehaviour
{
    public GameObject EscapeMenu;

    public Button quitButton;
    public Button continueButton;

    public CardHandViz cardHandViz;

    public Sprite manualSprite;
    public Sprite fishSprite;

    public _FrontendViz FrontEnd;
    public BackendViz BackEnd;
    public HardwareViz Hardware;

    public GameObject spongenun;
    public GameObject squidbot;

    /// <summary>
    /// Starts as an empty list rather than null, so code can loop over it before any objects are
    /// added.
    /// </summary>
    public List<GameObject> hideOnPopup = new List<GameObject>();

    public Image manualImage;

    public Text clergySectionText;

    public GameObject blackoutScreen;

    public mouseOver mouseText;

    /// <summary>
    /// Five separate hover flags, each false at start.
    /// </summary>
    public bool mouseoverCard = false;
    public bool mouseoverRoom = false;
    public bool mouseoverSponge = false;
    public bool mouseoverSquid = false;
    public bool mouseoverManual = false;

    public GameObject popupWindow;
    public Text popupText;
    public Button popupButton;

    public Button submitAllButton;

    /// <summary>
    /// Two counters until Awake replaces the array with one counter per WrinkleNum.
    /// </summary>
    public int[] pWrinkleNums = { 0, 0 };
    public Text wrinkleText;

    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    private System.Random rnd;
}
