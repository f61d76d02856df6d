/*
 * Keeps a singleton history of level names. Each load pushes the current level before switching,
 * and going back pops and loads the latest one, doing nothing when the history is empty.
 */
using System.Collections.Generic;

public class LevelController {
    static LevelController instance = new();
    Stack<string> lastLevels = new();
    public object transmitObject;

    public static LevelController GetInstance() {
        return instance;
    }

    public void loadLevelAsync(string levelName) {
        lastLevels.Push(UnityEngine.Application.loadedLevelName);
        UnityEngine.Application.LoadLevelAsync(levelName);
    }

    public void backLastLevel() {
        if (lastLevels.Count > 0) {
            UnityEngine.Application.LoadLevelAsync(lastLevels.Pop());
        }
    }
}
