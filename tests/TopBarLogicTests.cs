/*
 * Drives the top bar through the stubbed engine. Each test loads a level through LevelController,
 * which clears every object, then builds a fresh bar with Host.Build. GameSetting, LevelController
 * and UnityAdsHelper keep static state between tests, and setting.xml can stay on disk, so the
 * tests share one player, one level history and one ad cooldown. Checks read label text, sprite
 * values and the loaded level name.
 */
using UnityEngine;
using Xunit;

public class TopBarLogicTests {
    static TopBarLogic Level(string levelName) {
        LevelController.GetInstance().loadLevelAsync(levelName);
        return Host.Build();
    }

    [Fact]
    public void StartShowsThePlayer() {
        // 250 experience gives 250/100+1 = level 3 and a rate of 50/100 = 0.5.
        GameSetting.GetInstance().playerConfiguration.experience = 250;
        var topBar = Level("main");
        Assert.Equal("Lv.3", topBar.levelLabel.text);
        Assert.Equal(0.5f, topBar.topBarExperienceBar.bar.fillAmount);
    }

    [Fact]
    public void EscapeGoesBackOnlyPastVisiblePopups() {
        GameSetting.GetInstance().isTutorialsOver = true;
        Level("main");
        var topBar = Level("weapon");
        var popup = new GameObject();
        popup.layer = LayerMask.NameToLayer("NGUIPopup");
        // The popup sits at z -160 on the NGUIPopup layer, 8. With no UISprite the stubbed
        // IsVisible counts it as visible, so the first Escape must stay in weapon.
        popup.AddComponent<BoxCollider>().transform.localPosition = new(0, 0, -160f);
        Input.keyUp = KeyCode.Escape;
        topBar.gameObject.SendMessage("Update");
        Assert.Equal("weapon", Application.loadedLevelName);
        // Alpha 0 makes the popup invisible, so the next Escape goes back to main.
        popup.AddComponent<UISprite>().alpha = 0f;
        topBar.gameObject.SendMessage("Update");
        Input.keyUp = KeyCode.None;
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void ButtonsLoadTheirLevels() {
        Level("main").OnPushToBank();
        Assert.Equal("bank", LevelController.GetInstance().transmitObject);
        Assert.Equal("shop", Application.loadedLevelName);
        // Each button press loads a level, which clears all objects, so a new bar is built before
        // the next press.
        Host.Build().OnPushToWeapon();
        Assert.Equal("weapon", Application.loadedLevelName);
        Host.Build().OnBack();
        // The two loads pushed main and then shop, so two backs should end in main.
        Host.Build().OnBack();
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void VideoPaysOncePerCoolingDown() {
        var topBar = Level("main");
        int gold = int.Parse(topBar.goldLabel.text), cash = int.Parse(topBar.cashLabel.text);
        topBar.OpenGiftDialog();
        // The second call falls inside the cooldown and must pay nothing, so cash rises by 100
        // only once.
        topBar.OpenGiftDialog();
        Assert.Equal($"{cash + 100}", topBar.cashLabel.text);
        topBar.gameObject.SendMessage("Update");
        Assert.Equal(0.3f, topBar.videoSprite.alpha);
        // The cooldown has just started, so less than a second has passed and mm:ss reads 09:59.
        Assert.Equal("09:59", topBar.videoTime.text);
        topBar.gameObject.SendMessage("GetFreeCoin", 20);
        Assert.Equal($"{gold + 25}", topBar.goldLabel.text);
        // The new gold must also be written to setting.xml.
        Assert.Contains($"<gold>{gold + 25}<", System.IO.File.ReadAllText("setting.xml"));
    }

    [Fact]
    public void PanelOpensInFront() {
        Level("main").ShowPanelSetting();
        // The panel opened last is expected at z -160, in front of the bar.
        Assert.Equal(-160f, Object.FindObjectsOfType<Transform>()[^1].localPosition.z);
    }
}
