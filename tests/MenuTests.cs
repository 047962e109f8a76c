/*
 * Drives the game with scripted input through Play.Boot and Play.Run, then checks GameManager's
 * static menu state and the text or screen line of named objects. Each test starts with Play.Boot,
 * which resets GameManager's public statics and releases every key and the mouse before its script
 * runs. Each later Play.Run continues from where the previous script stopped, so every assertion
 * depends on all the scripts run before it in that test.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleAndHomeCursorOpenAndEscape()
    {
        // Boot puts a wait before the script, and one Space tap leaves the title for home with the
        // cursor on battle.
        Play.Boot("tap Space\nwait\n");
        Assert.Equal(Menu.home, GameManager.nowMenu);
        Assert.Equal("町を救いに行きましょう！", Play.Text("buttonHelpTxt"));
        // S walks the home ring backwards, battle to settings to extra, which is UnderButton's
        // order in RulesTests.
        Play.Run("tap S\n");
        Assert.Equal("各種設定を行います。", Play.Text("buttonHelpTxt"));
        Play.Run("tap S\n");
        Assert.Equal(Button.extra, GameManager.selectButton[(int) Menu.home]);
        // S wraps from extra back to battle, W returns to extra, and Space opens it.
        Play.Run("tap S\ntap W\ntap Space\n");
        Assert.Equal(Menu.extra, GameManager.nowMenu);
        Assert.Equal("A/D: 選択　　Esc: 戻る", Play.Text("keyHelpTxt"));
        // Escape returns home with the cursor still on extra; two W taps reach battle, and two
        // Spaces open character and then ready.
        Play.Run("tap Escape\ntap W\ntap W\ntap Space\ntap Space\n");
        Assert.Equal(Menu.ready, GameManager.nowMenu);
        Play.Run("tap Escape\n");
        Assert.Equal(Menu.character, GameManager.nowMenu);
        // Escape from character goes home, and Escape from home goes to the title.
        Play.Run("tap Escape\ntap Escape\n");
        Assert.Equal(Menu.title, GameManager.nowMenu);
        // Escape on the explain screen keeps it open, matching BackMenu(explain) in RulesTests.
        Play.Run(Play.ToExplain + "tap Escape\n");
        Assert.Equal(Menu.explain, GameManager.nowMenu);
    }

    [Fact]
    public void MouseSelectsFiresAndCancels()
    {
        // Hovering water while home is open leaves the character cursor on coal, while hovering
        // settings moves the home cursor.
        Play.Boot("tap Space\nhover water\nwait\nhover settings\nwait\n");
        Assert.Equal(Button.coal, GameManager.selectButton[(int) Menu.character]);
        Assert.Equal(Button.settings, GameManager.selectButton[(int) Menu.home]);
        // The pointer leaves extra before the button is released, so nothing opens.
        Play.Run("hover extra\npress Mouse0\nwait\nhover\nwait\nrelease Mouse0\nwait\n");
        Assert.Equal(Menu.home, GameManager.nowMenu);
        Play.Run("hover settings\npress Mouse0\nwait\nrelease Mouse0\nwait\n");
        Assert.Equal(Menu.settings, GameManager.nowMenu);
        // With cursorDisable set, hovering extra after returning home leaves the home cursor on
        // settings.
        GameManager.cursorDisable = true;
        Play.Run("hover\ntap Escape\nhover extra\nwait\n");
        Assert.Equal(Button.settings, GameManager.selectButton[(int) Menu.home]);
    }

    [Fact]
    public void WeaponSelectThenExplainScreen()
    {
        // From character, one S steps from coal back to oil, the last button of its ring.
        Play.Boot("tap Space\ntap Space\ntap S\n");
        Assert.Contains("石油を燃料に", Play.Text("buttonHelpTxt"));
        Assert.Contains("sprite oil ", Play.Shown("rugieObj"));
        // Three more S taps go oil, sun, wind, water, and the fourth wraps to coal.
        Play.Run("tap S\ntap S\ntap S\n");
        Assert.Equal(Weapon.water, GameManager.selectWeapon);
        Play.Run("tap S\n");
        Assert.Equal(Weapon.coal, GameManager.selectWeapon);
        // W moves forward from coal to water, then ready and explain open; the 60 waited frames
        // let the screen settle before its line is read.
        Play.Run("tap W\ntap Space\ntap Space\nwait 60\n");
        Assert.Equal(Menu.explain, GameManager.nowMenu);
        Assert.Equal("explain (0, 0) image (0.3, 0.6, 1, 1) size (1600, 900)", Play.Shown("explain"));
        Assert.Equal("○", Play.Text("bulletWater"));
        Assert.Equal("×", Play.Text("bulletCoal"));
        Assert.Equal("ジャンプ：W\n左移動：A\n右移動：D\n攻撃：Space\nポーズ：Escape", Play.Text("howToPlay"));
    }

    [Fact]
    public void SettingsBindKeysToggleAndReset()
    {
        Play.Boot("tap Space\ntap S\ntap Space\nwait\n");
        Assert.Equal(Menu.settings, GameManager.nowMenu);
        Assert.Equal("ジャンプをするキーを変更することができます。", Play.Text("buttonHelpTxt"));
        Assert.Contains("(1, 0.9, 0.5, 1)", Play.Shown("keyToJump"));
        Play.Run("tap Space\n");
        // Space starts waiting for a key, and the colour changes to mark it.
        Assert.Contains("(0.5, 0.9, 1, 1)", Play.Shown("keyToJump"));
        Assert.Equal("割り当てるキーを入力してください。", Play.Text("keyHelpTxt"));
        // The awaited key is bound even when it is Escape, so the menu stays on settings.
        Play.Run("tap Escape\nwait\n");
        Assert.Equal(Menu.settings, GameManager.nowMenu);
        Assert.Equal("ジャンプ：Escape", Play.Text("keyToJump"));
        Assert.Equal(KeyCode.Escape, GameManager.jumpKey);

        // W from keyToJump wraps to reset, the last option.
        Play.Run("tap W\n");
        Assert.Equal(Option.reset, GameManager.selectOption);
        Play.Run("tap S\ntap S\ntap S\ntap S\ntap S\ntap S\ntap Space\nwait\n");
        Assert.Equal(MenuKeys.IJKL, GameManager.menuKey);
        // The toggles are left on opposite values: switching impossibleMode on leaves infiniteLife
        // false, and switching infiniteLife on clears impossibleMode.
        Play.Run("tap K\ntap Space\ntap K\ntap Space\n");
        Assert.False(GameManager.infiniteLife);
        Assert.True(GameManager.impossibleMode);
        Play.Run("tap I\ntap Space\n");
        Assert.True(GameManager.infiniteLife);
        Assert.False(GameManager.impossibleMode);
        Play.Run("tap K\ntap K\ntap Space\n");
        Assert.Equal("カーソル無効：True", Play.Text("cursorDisable"));
        // Reset restores the jump key and WASD and clears the toggles set above.
        Play.Run("tap K\ntap Space\nwait\n");
        Assert.Equal(KeyCode.W, GameManager.jumpKey);
        Assert.Equal(MenuKeys.WASD, GameManager.menuKey);
        Assert.False(GameManager.cursorDisable || GameManager.infiniteLife);

        // A click opens keyToShot for binding just as Space does, and J becomes the attack key.
        Play.Run("hover keyToShot\npress Mouse0\nwait\nrelease Mouse0\nwait\ntap J\nwait\n");
        Assert.Equal(Option.keyToShot, GameManager.selectOption);
        Assert.Equal("攻撃：J", Play.Text("keyToShot"));
        Play.Run("tap Escape\n");
        Assert.Equal(Menu.home, GameManager.nowMenu);
        // W goes from settings to battle, four Spaces reach the battle, and 245 frames pass the
        // countdown that Play.Battle waits 241 frames for, so pressing J fires exactly one weapon.
        Play.Run("tap W\ntap Space\ntap Space\ntap Space\ntap Space\nwait 245\npress J\nwait\nrelease J\n");
        Assert.Equal(1, Play.Count<WeaponProcess>());
    }

    [Fact]
    public void ExtraPagesTurnOnlyWhileOpen()
    {
        // W moves the home cursor from battle to extra, Space opens it, and D turns to the oil
        // page.
        Play.Boot("tap Space\ntap W\ntap Space\ntap D\n");
        Assert.Equal("石油火力発電", Play.Text("extraTitle"));
        Assert.Contains("燃料に石油を用いる", Play.Text("extraTxt"));
        Assert.Contains("sprite oil ", Play.Shown("rugieObj"));
        // Two A taps step back through the pages to water, and the box takes the colour the
        // explain screen gives water.
        Play.Run("tap A\ntap A\n");
        Assert.Equal("水力発電", Play.Text("extraTitle"));
        Assert.Contains("(0.3, 0.6, 1, 1)", Play.Shown("extraBox"));
        Assert.Contains("sprite water ", Play.Shown("rugieObj"));
        // Once Escape closes extra, D no longer turns pages, so selectExplain stays water.
        Play.Run("tap Escape\ntap D\n");
        Assert.Equal(Menu.home, GameManager.nowMenu);
        Assert.Equal(Explain.water, GameManager.selectExplain);
        Assert.Contains("sprite coal ", Play.Shown("rugieObj"));
    }

    [Fact]
    public void ToMainGameLoadsTheBattle()
    {
        // Boot returns all console output, including the line printed on the scene change.
        string output = Play.Boot(Play.ToExplain + "tap Space\nwait\n");
        Assert.Contains("-- scene MainGame", output);
        Assert.Equal("START!", Play.Text("countStart"));
    }
}
