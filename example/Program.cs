// The start: plays the engine's part. It builds the scenes from code as their scene files would,
// runs frames, and presses the buttons that its arguments name, printing what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static ControllRectSnap snap;
    public static scene_selection[] levels;
    public static bool quit;
    static Exit menu;
    static Image dragArea;
    static currentClick[] characters;
    static Button select, continueButton, prompt;
    static readonly string[] takesNumber = { "drag", "click", "level", "wait", "unlock" };

    static Program()
    {
        // Subscribed once per process: Main and BuildMenu run again for every test, and
        // subscribing there would stack one more handler per run.
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        BuildMenu();
        // An action in takesNumber consumes the next argument as its number, as in "click 2"; a
        // missing or non-numeric one throws. Arguments left once the game quits are dropped.
        for (int i = 0; i < args.Length && !quit; i++)
            Act(args[i], takesNumber.Contains(args[i]) ? int.Parse(args[++i]) : 0);
    }

    public static void BuildMenu()
    {
        SceneManager.LoadScene("menu");
        // Reset because tests call Main repeatedly in one process; a snap left from the last run
        // would keep BuildCharacter from running.
        quit = false;
        snap = null;
        menu = new GameObject("menu").AddComponent<Exit>();
        Engine.RunFrame();
    }

    /// <summary>
    /// One player action, then one second of frames (S more for "wait S") and a status line.
    /// </summary>
    public static void Act(string action, int n)
    {
        bool done = true;
        float seconds = 1;
        switch (action)
        {
            case "play": done = Press(menu, () => menu.OnLoadChCustomization()); break;
            case "exit": done = Press(menu, () => menu.OnExit()); break;
            case "drag":
                done = Press(dragArea, () =>
                {
                    snap.StartDrag();
                    // n is where the panel ends up, not a distance: "drag -880" leaves x at -880
                    // for EndDrag to settle from.
                    snap.panel.anchoredPosition = new Vector2(n, snap.panel.anchoredPosition.y);
                    snap.EndDrag();
                });
                break;
            // Outside the character scene the buttons are null or were left inactive by the scene
            // change, so the press is ignored; an n outside 0 to 5 throws once they exist.
            case "click": done = Press(characters?[n].GetComponent<Button>(), () => characters[n].click()); break;
            case "select": done = Press(select, () => snap.OnLoadLevelPanel()); break;
            // Levels count from 1 here, so "level 2" presses levels[1].
            case "level": done = Press(levels?[n - 1].GetComponent<Button>(), () => levels[n - 1].ChangeLevel()); break;
            case "continue": done = Press(continueButton, () => snap.OnContinue()); break;
            // Not a press: the key is held through the next frame whatever is showing.
            case "key": Input.Hold(KeyCode.Return); break;
            case "tap": done = Press(prompt, () => snap.keyAlert()); break;
            // Adds to the default second: "wait 6" runs 7 seconds, 420 frames.
            case "wait": seconds += n; break;
            case "unlock": PlayerPrefs.SetInt("level" + n, 1); break;
        }
        string shown = action + (takesNumber.Contains(action) ? " " + n : "") + ": ";
        if (quit)
        {
            Console.WriteLine(shown + "the game quit");
            return;
        }
        // An action may just have loaded "character"; its objects are made before the frames run,
        // so they take part from the first one.
        if (SceneManager.GetActiveScene().name == "character" && snap == null)
            BuildCharacter();
        for (int frame = 0; frame < 60 * seconds; frame++)
            Engine.RunFrame();
        Console.WriteLine(shown + (done ? "" : "ignored; ") + Status());
    }

    // A press goes through only where the engine's would: the target enabled and showing.
    static bool Press(Behaviour target, Action handler)
    {
        if (target == null || !target.enabled || !target.gameObject.activeInHierarchy)
            return false;
        handler();
        return true;
    }

    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "menu")
            return scene;
        if (scene != "character")
            return scene + ": CurrentModel " + PlayerPrefs.GetInt("CurrentModel") + ", CurrentPower " + PlayerPrefs.GetInt("CurrentPower") + ", CurrentLevel " + PlayerPrefs.GetInt("CurrentLevel");
        if (snap.Customization_panel.activeSelf)
            return scene + ": model " + snap.currentModel + ", stats " + snap.text1.text + " " + snap.text2.text + " " + snap.text3.text;
        if (snap.Level_panel.activeSelf)
            return scene + ": levels" + string.Concat(levels.Select(l => " " + (l.index + 1) + (l.GetComponent<Button>().enabled ? " open" : " locked")
                + (l.scenes_sprites[l.index].color.a == 1 ? "*" : "")));
        return scene + ": loading " + Mathf.RoundToInt(snap.loading_bar.fillAmount * 100) + "%, " + (snap.AnyKeytext.enabled ? snap.AnyKeytext : snap.Loadingtext).text;
    }

    static GameObject Make(string name, Transform parent, float x = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        // Relies on every GameObject being made with a RectTransform.
        made.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0);
        return made;
    }

    static Text Label(string text, Transform parent)
    {
        Text label = Make(text, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // The "character" scene: the picker first, so its Start hides the panels before theirs run.
    static void BuildCharacter()
    {
        GameObject picker = new GameObject("picker");
        snap = picker.AddComponent<ControllRectSnap>();
        snap.Powers = new[] { 0.7f, 0.5f, 0.9f, 0.4f, 0.6f, 0.3f };
        snap.Customization_panel = new GameObject("customization");
        snap.Level_panel = new GameObject("levels");
        snap.Loading_panel = new GameObject("loading");
        snap.sceneeNames = new[] { "level1", "level2", "level3", "level4", "level5" };

        Transform custom = snap.Customization_panel.transform;
        GameObject panel = Make("panel", custom);
        dragArea = panel.AddComponent<Image>();
        snap.panel = panel.GetComponent<RectTransform>();
        snap.center = Make("center", custom).GetComponent<RectTransform>();
        snap.buttons = new Button[6];
        characters = new currentClick[6];
        for (int i = 0; i < 6; i++)
        {
            // Buttons sit 300 apart, so bringing button i to the centre puts the panel near x =
            // -300·i, e.g. -600 for button 2.
            GameObject button = Make("character " + i, snap.panel, 300 * i);
            snap.buttons[i] = button.AddComponent<Button>();
            button.AddComponent<Image>();
            characters[i] = button.AddComponent<currentClick>();
            characters[i].index = i;
            characters[i].obj = picker;
        }
        snap.states = new Image[3];
        for (int i = 0; i < 3; i++)
            snap.states[i] = Make("stat " + i, custom).AddComponent<Image>();
        snap.text1 = Label("", custom);
        snap.text2 = Label("", custom);
        snap.text3 = Label("", custom);
        select = Make("select", custom).AddComponent<Button>();

        Transform levelPanel = snap.Level_panel.transform;
        loced_level locks = snap.Level_panel.AddComponent<loced_level>();
        locks.scenes_Buttons = new Button[5];
        Image[] sprites = new Image[5];
        levels = new scene_selection[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject button = Make("level " + (i + 1), levelPanel);
            locks.scenes_Buttons[i] = button.AddComponent<Button>();
            sprites[i] = button.AddComponent<Image>();
            // The lock is the button's first child, read back through GetChild(0).
            Make("lock", button.transform);
            levels[i] = button.AddComponent<scene_selection>();
            levels[i].index = i;
            // All five share this one array, so each level can see and change every highlight.
            levels[i].scenes_sprites = sprites;
        }
        continueButton = Make("continue", levelPanel).AddComponent<Button>();

        Transform loading = snap.Loading_panel.transform;
        snap.loading_bar = Make("bar", loading).AddComponent<Image>();
        snap.loading_bar.fillAmount = 0;
        snap.Loadingtext = Label("Loading...", loading);
        snap.AnyKeytext = Label("Press any key", loading);
        prompt = Make("prompt", loading).AddComponent<Button>();
    }
}
