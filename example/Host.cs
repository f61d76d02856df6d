// Plays the engine: builds each level's top bar and runs its frames.
using System.Reflection;
using UnityEngine;

public static class Host {
    /// <summary>
    /// Makes a new GameObject under the parent's transform and returns the T added to it, so each
    /// widget gets an object of its own.
    /// </summary>
    static T Child<T>(Component parent) where T : Component, new() {
        var child = new GameObject();
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Makes a UIRoot with a camera and hangs the top bar and every widget it references under it.
    /// It sends Start only after all of these fields are filled.
    /// </summary>
    public static TopBarLogic Build() {
        var root = new GameObject().AddComponent<UIRoot>();
        root.gameObject.AddComponent<Camera>();
        var topBar = Child<TopBarLogic>(root);
        topBar.levelLabel = Child<UILabel>(topBar);
        topBar.goldLabel = Child<UILabel>(topBar);
        topBar.cashLabel = Child<UILabel>(topBar);
        topBar.videoTime = Child<UILabel>(topBar);
        topBar.videoSprite = Child<UISprite>(topBar);
        var experienceBar = topBar.topBarExperienceBar = Child<TopBarExperienceBar>(topBar);
        experienceBar.topBarLogic = topBar;
        experienceBar.bar = experienceBar.gameObject.AddComponent<UISprite>();
        topBar.backBtn = Child<BoxCollider>(topBar).transform;
        topBar.panelLoading = Child<UISprite>(topBar).gameObject;
        // The loading panel starts hidden.
        topBar.panelLoading.SetActive(false);
        // The setting and hint panels share one object.
        topBar.panelSetting = topBar.panelHint = Child<UISprite>(topBar).gameObject;
        topBar.gameObject.SendMessage("Start");
        return topBar;
    }

    /// <summary>
    /// Each line read from standard input is one frame, and the bar's state is printed after it.
    /// </summary>
    static void Main() {
        // The stub's level load clears every object, so the bar is built after it.
        Application.LoadLevelAsync("main");
        var topBar = Build();
        for (string line; (line = System.Console.ReadLine()) != null; ) {
            // Only the exact line Escape counts as a key release for this frame, and any other
            // line clears it.
            Input.keyUp = line == "Escape" ? KeyCode.Escape : KeyCode.None;
            // A line naming a public instance method declared on TopBarLogic itself is sent before
            // the frame's Update. Any other line only runs Update.
            if (typeof(TopBarLogic).GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) {
                topBar.gameObject.SendMessage(line);
            }
            topBar.gameObject.SendMessage("Update");
            string video = topBar.videoTime.gameObject.activeSelf ? topBar.videoTime.text : "ready";
            int objects = Object.FindObjectsOfType<GameObject>().Length;
            System.Console.WriteLine($"{topBar.levelLabel.text} gold {topBar.goldLabel.text} cash {topBar.cashLabel.text} video {video}"
                + $" loading {topBar.panelLoading.activeSelf} level {Application.loadedLevelName} objects {objects}");
            // A level load during the frame cleared every object, so zero objects means the bar is
            // rebuilt for the new level.
            if (objects == 0) {
                topBar = Build();
            }
        }
    }
}
