/*
 * Runs the title, credits and story screens shown over the game. A single screenNum value records
 * which screen is showing. Each button handler, or a key or mouse press, moves that value forward
 * and swaps the text and the visible buttons. Start attaches the six button listeners and opens
 * the login screen. Update steps through the intro pages on a press and shows the intro buttons
 * where only a click may continue. Clicking the second intro button deactivates this object; the
 * deity, epilogue and end screens are then stepped through by the same Update once screen holds
 * DEITY.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackoutScreen : MonoBehaviour
{
    /// <summary>
    /// Current screen, which Update and the handlers branch on. Before Start runs it holds
    /// NULL_SCREEN, the enum's first member and so its default value.
    /// </summary>
    public screenNum screen;
    public Text t;
    /// <summary>
    /// Turned on by the first intro button and off by the second, so it shows only on the INTRO2
    /// pages.
    /// </summary>
    public GameObject titleImage;

    #region Buttons
    /// <summary>
    /// startBtn and creditBtn belong to the login menu, creditBackBtn to the credits, intro1Btn and
    /// intro2Btn to the intro pages, and endBtn to END. Start gives each of them one handler.
    /// </summary>
    public Button startBtn;
    public Button creditBtn;
    public Button creditBackBtn;
    public Button intro1Btn;
    public Button intro2Btn;
    public Button endBtn;
    #endregion

    public CardLibrary cLibrary;

    /// <summary>
    /// Epilogue text. The DEITY screen shows ep1 alone and the EPILOGUE screen shows ep1 followed
    /// directly by ep2. An empty value is logged but still displayed.
    /// </summary>
    public string ep1 = "";
    public string ep2 = "";

    void Start()
    {   
        // Needs a scene object named Game that has a CardLibrary. This lookup must come before
        // loginScreen, because loginScreen calls restart on it.
        cLibrary = GameObject.Find("Game").GetComponent<CardLibrary>();
        startBtn.onClick.AddListener(onClickStartButton);
        creditBtn.onClick.AddListener(onClickCreditButton);
        creditBackBtn.onClick.AddListener(onClickCreditBackBtnButton);
        intro1Btn.onClick.AddListener(onClickIntro1BtnButton);
        intro2Btn.onClick.AddListener(onClickIntro2BtnButton);
        endBtn.onClick.AddListener(onClickEndBtn);
        loginScreen();

    }

    /// <summary>
    /// Resets to the menu: the text is blank, only Start and Credits are visible, and the card
    /// library restarts. Start, the credits Back button and the End button all come back through
    /// here.
    /// </summary>
    void loginScreen()
    {
        screen = screenNum.LOGIN;
        t.text = "";

        startBtn.gameObject.SetActive(true);
        creditBtn.gameObject.SetActive(true);
        creditBackBtn.gameObject.SetActive(false);
        intro1Btn.gameObject.SetActive(false);
        intro2Btn.gameObject.SetActive(false);
        endBtn.gameObject.SetActive(false);

        cLibrary.restart();
    }

    /// <summary>
    /// Shows the credits with only the Back button visible. Back returns through loginScreen, which
    /// restores the menu buttons.
    /// </summary>
    void onClickCreditButton()
    {
        screen = screenNum.CREDITS;
        t.text = "\n\n\n\n\n\n\nCode + Art + Design\nALEX MORROW\n\n\nWriting + Design\nJORDAN PIKE\n\n\nPlaytesters\nRIVERLINE\nCASEY DUNN\nROBIN HALE";
        creditBackBtn.gameObject.SetActive(true);

        startBtn.gameObject.SetActive(false);
        creditBtn.gameObject.SetActive(false);
        intro1Btn.gameObject.SetActive(false);
        intro2Btn.gameObject.SetActive(false);
    }

    void onClickCreditBackBtnButton()
    {
        loginScreen();
    }

    /// <summary>
    /// Opens the intro at INTRO1_1 with its first sentence. Update adds the later pages on each
    /// press. creditBackBtn needs no hiding here because the login screen already hid it.
    /// </summary>
    void onClickStartButton()
    {
        screen = screenNum.INTRO1_1;
        t.text = "\n\n\nIt all started when the media tubes broke.\n\n";
        cLibrary.restart();

        startBtn.gameObject.SetActive(false);
        creditBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reached from the button revealed at INTRO1_5. The leading newlines push the INTRO2_0 text
    /// below the title image, and the next press in Update reveals intro2Btn.
    /// </summary>
    void onClickIntro1BtnButton()
    {
        screen = screenNum.INTRO2_0;
        titleImage.gameObject.SetActive(true);
        t.text = "\n\n\n\n\n\n\n\n\n\n\nGO TO THE TEMPLE\nLOOK TO THE SEA";
        cLibrary.restart();

        intro1Btn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends the intro by hiding the title image and deactivating this whole object. Unity stops
    /// calling Update on an inactive object, so presses no longer advance anything here.
    /// </summary>
    void onClickIntro2BtnButton()
    {
        intro2Btn.gameObject.SetActive(false);
        titleImage.gameObject.SetActive(false);

        cLibrary.restart();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cards are returned to the hand and the rooms unlocked before the restart, then login resets
    /// everything again.
    /// </summary>
    void onClickEndBtn()
    {
        cLibrary.cardHandViz.returnCardsToHand();
        cLibrary.FrontEnd.setSubmitted(false);
        cLibrary.BackEnd.setSubmitted(false);
        cLibrary.Hardware.setSubmitted(false);
        cLibrary.restart();
        // loginScreen calls restart again, so the library restarts twice on this path.
        loginScreen();

    }

    void Update()
    {
        // A press is any of the three mouse buttons, or Space, Escape, keypad Enter or Return.
        // GetMouseButtonDown and GetKeyDown are true only on the frame of the press, so holding a
        // key advances one step.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Each page repeats the earlier text and adds one paragraph, so the story grows in
            // place. For example, a press at INTRO1_2 moves to INTRO1_3 and shows three
            // paragraphs.
            if (screen==screenNum.INTRO1_1)
            {
                screen = screenNum.INTRO1_2;
                t.text = "\n\n\nIt all started when the media tubes broke.\n\nA crawler in the Section B-2 sub-system was the first to notice apocryphal advertisements dripping into the entertainment feed, usually early in the morning during the Meditative Matins programming block. The crawler complained that they tasted like brine.\n\n";
            } else if (screen == screenNum.INTRO1_2)
            {
                screen = screenNum.INTRO1_3;
                t.text = "\n\n\nIt all started when the media tubes broke.\n\nA crawler in the Section B-2 sub-system was the first to notice apocryphal advertisements dripping into the entertainment feed, usually early in the morning during the Meditative Matins programming block. The crawler complained that they tasted like brine.\n\nAfter that, an increasingly classified series of events, including janitorial and corporate dispatches, culminated in the removal of the Abbess AM3L1A Mach-5 Model from the diocese. Whether the abbess was uninstalled or more permanently decommissioned is data that remains encrypted by holy decree.\n\n";

            } else if (screen == screenNum.INTRO1_3)
            {
                screen = screenNum.INTRO1_4;
                t.text = "\n\n\nIt all started when the media tubes broke.\n\nA crawler in the Section B-2 sub-system was the first to notice apocryphal advertisements dripping into the entertainment feed, usually early in the morning during the Meditative Matins programming block. The crawler complained that they tasted like brine.\n\nAfter that, an increasingly classified series of events, including janitorial and corporate dispatches, culminated in the removal of the Abbess AM3L1A Mach-5 Model from the diocese. Whether the abbess was uninstalled or more permanently decommissioned is data that remains encrypted by holy decree.\n\nThe Section B-2 Temple is currently unassigned, but replacements should ship overnight.";
            // next screen's "BEGIN" button activates after clicking enough
            } else if (screen == screenNum.INTRO1_4)
            {
                // INTRO1_5 has no branch of its own, so further presses do nothing until intro1Btn
                // is clicked.
                screen = screenNum.INTRO1_5;
                intro1Btn.gameObject.SetActive(true);
            } else if (screen == screenNum.INTRO2_0)
            {
                // INTRO2_1 likewise has no branch, so presses wait on intro2Btn.
                screen = screenNum.INTRO2_1;
                intro2Btn.gameObject.SetActive(true);
            }
            // This is a separate if, not part of the chain above. None of the screens the chain
            // sets is DEITY or EPILOGUE, so one press still moves at most one step.
            if (screen == screenNum.DEITY)
            {
                screen = screenNum.EPILOGUE;
                if (ep1 == "") { Debug.Log("BUG: ep1==\"\" "); }
                if (ep2 == "") { Debug.Log("BUG: ep2==\"\" "); }
                // The two parts are joined with nothing between them, so any spacing must be
                // inside the strings.
                t.text = ep1 + ep2;
            } else if (screen == screenNum.EPILOGUE)
            {
                // END has no branch, so after this only endBtn leads on.
                screen = screenNum.END;
                endBtn.gameObject.SetActive(true);
            }
        }
        // These checks run every frame, not only on a press. On the frame of a press, the block
        // above has already moved DEITY to EPILOGUE, so ep1 does not overwrite the joined epilogue
        // text.
        if (screen == screenNum.NULL_SCREEN) { t.text = ""; }
        // While DEITY holds, the text is rewritten from ep1 every frame, so a change to ep1 shows
        // at once.
        if (screen == screenNum.DEITY) {
            if (ep1 == "") { Debug.Log("BUG: ep1==\"\" "); }
            t.text = ep1;
        }
    }
}

/// <summary>
/// This class compares screen states only for equality. Member order matters here only in that
/// NULL_SCREEN, as the first member, is the default value.
/// </summary>
public enum screenNum
{
    NULL_SCREEN, 
    LOGIN, 
    CREDITS, 
    INTRO1_1, 
    INTRO1_2, 
    INTRO1_3, 
    INTRO1_4, 
    INTRO1_5, 
    INTRO2_0, 
    INTRO2_1, 
    GAME, 
    DEITY, 
    EPILOGUE, 
    END, 
    SQUIDBOT, 
    FRONT, 
    BACK, 
    HARDWARE
};
