// The host's part: turns the typed commands of ../shared/scene.md into the pointer, buttons and
// keys that the engine would hand the scripts, and runs the frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// The object the last hover command entered. MoveTo sends its exit handlers an event and
    /// clears this field, so any later click, drag or hover ends the hover first.
    /// </summary>
    GameObject hovered;

    /// <summary>
    /// Runs n world frames in a row; hover runs 12, and wait takes its count from the command.
    /// </summary>
    static void Frame(int n = 1)
    {
        for (int i = 0; i < n; i++) World.Frame();
    }

    /// <summary>
    /// Unlike GameObject.Find, this also matches inactive objects. It returns the first object with
    /// the name, or null if there is none.
    /// </summary>
    public static GameObject Named(string name)
    {
        return World.Objects().FirstOrDefault(o => o.name == name);
    }

    // Left button down on this frame and held, then up on the next.
    static void Press()
    {
        Input.held[0] = Input.down[0] = true;
        Frame();
        // Clearing held before the second frame means that frame sees the button released rather
        // than still held.
        Input.held[0] = false;
        Input.up[0] = true;
        Frame();
    }

    void MoveTo(Vector3 pointer)
    {
        if (hovered != null)
        {
            foreach (IPointerExitHandler h in hovered.components.OfType<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData());
        }
        hovered = null;
        Input.mousePosition = pointer;
    }

    // Runs one command and returns what the player sees after it; null once the game has quit.
    public string Do(string line)
    {
        // Repeated spaces are dropped, so "  click   Foo " splits into ["click", "Foo"].
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || World.quit) return World.quit ? null : World.Screen();
        GameObject target = words.Length > 1 ? Named(words[1]) : null;
        bool named = words[0] == "click" || words[0] == "drag" || words[0] == "hover";
        // click, drag and hover need a named target that exists and that World.Seen accepts;
        // otherwise nothing runs and no frame passes. For example, "click" alone answers "cannot
        // click : not seen".
        if (named && (target == null || !World.Seen(target)))
        {
            return "cannot " + words[0] + " " + (words.Length > 1 ? words[1] : "") + ": not seen";
        }
        switch (words[0])
        {
            case "look":
                break;
            case "click":
                MoveTo(target.transform.position);
                Press();
                // After the two press frames, the Button's onClick is invoked directly if the
                // target has a Button. One more frame then lets the scripts react.
                target.GetComponent<Button>()?.onClick.Invoke();
                Frame();
                break;
            case "press":
                Press();
                break;
            case "key":
                // "enter" maps to KeypadEnter, matching Input.GetKeyDown(string). Other names are
                // parsed case-insensitively, so "escape" gives KeyCode.Escape.
                Input.keysDown.Add(words[1] == "enter" ? KeyCode.KeypadEnter : Enum.Parse<KeyCode>(words[1], true));
                Frame();
                break;
            case "drag":
                GameObject to = Named(words[2]);
                // The drag destination must exist but, unlike the source, need not pass
                // World.Seen.
                if (to == null) return "cannot drag to " + words[2];
                Vector3 from = target.transform.position;
                Vector3 end = to.transform.position;
                MoveTo(from);
                Input.held[0] = Input.down[0] = true;
                for (int step = 1; step <= 4; step++)
                {
                    // The pointer moves in four equal steps. Dragging from (0,0) to (100,40)
                    // visits (25,10), (50,20), (75,30) and (100,40), with z always 0. Each step
                    // calls OnDrag on the source's handlers and then runs a frame.
                    Input.mousePosition = new Vector3(from.x + (end.x - from.x) * step / 4, from.y + (end.y - from.y) * step / 4, 0);
                    foreach (IDragHandler h in target.components.OfType<IDragHandler>()) h.OnDrag(new PointerEventData());
                    Frame();
                }
                Input.held[0] = false;
                Input.up[0] = true;
                // The button is released and OnEndDrag is sent with the pointer already at the end
                // point, before the final frame.
                foreach (IEndDragHandler h in target.components.OfType<IEndDragHandler>()) h.OnEndDrag(new PointerEventData());
                Frame();
                break;
            case "hover":
                MoveTo(target.transform.position);
                // Set only after MoveTo, because MoveTo clears hovered.
                hovered = target;
                foreach (IPointerEnterHandler h in target.components.OfType<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData());
                Frame(12);
                break;
            case "wait":
                Frame(int.Parse(words[1]));
                break;
            case "quit":
                World.quit = true;
                return null;
            default:
                return "unknown command: " + words[0];
        }
        // The command itself may have ended the game, for example through Application.Quit, so
        // this returns null rather than a screen.
        return World.quit ? null : World.Screen();
    }
}
