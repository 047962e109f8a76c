/*
 * Registers two scene builders with Engine. When a scene loads, its builder makes the objects one
 * by one: drawn sprites, world-space labels, UI texts and panels, prefabs kept outside the scene,
 * and the game's behaviours. Each behaviour is added through Add, which writes its serialized
 * fields by reflection, so every object a behaviour refers to must be made before it. Engine
 * starts and updates objects in the order they were made, so creation order is also update order.
 * Each builder prints a marker line that the tests look for in the output.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and MainGame scenes in code, in place of Unity's scene files. Serialized fields
/// are set by name, as Unity's loader would set them from the scene. The sprites are blank
/// placeholders named after the art they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only registers the builders; nothing is built until Program loads Menu.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("MainGame", BuildMainGame);
    }

    /// <summary>
    /// The enum's names in declaration order. Their count sizes the per-weapon arrays, and they
    /// name the placeholder sprites given to MenuProcess.
    /// </summary>
    private static readonly string[] weapons = Enum.GetNames(typeof(Weapon));

    /// <summary>
    /// One colour per Weapon value; the extra pages take them in Explain's order, coal first.
    /// </summary>
    private static readonly Color[] colours = { new Color(0.5f, 0.5f, 0.5f), new Color(0.3f, 0.6f, 1f), new Color(0.5f, 1f, 0.6f), new Color(1f, 0.8f, 0.3f), new Color(0.6f, 0.4f, 0.8f), new Color(0.4f, 0.4f, 0.4f) };

    private static void BuildMenu()
    {
        Console.WriteLine("-- scene Menu");
        GameObject title = Drawn("title", 0f, 0f);
        title.AddComponent<MoveProcess>();
        GameObject menues = Drawn("menues", -32f, 0f);
        menues.AddComponent<MoveProcess>();
        GameObject rugieObj = Drawn("rugieObj", -6f, 5f);
        rugieObj.AddComponent<MoveProcess>();
        GameObject[] help = Help();
        GameObject explain = Explain(1920f);

        // Each button records the menu it sits in and the menu it leads to.
        MakeButton(Button.start, Menu.title, Menu.home, 0f, -4f);
        MakeButton(Button.battle, Menu.home, Menu.character, 0f, 2f);
        MakeButton(Button.settings, Menu.home, Menu.settings, 0f, 0f);
        MakeButton(Button.extra, Menu.home, Menu.extra, 0f, -2f);
        foreach (Button weapon in new[] { Button.coal, Button.oil, Button.sun, Button.wind, Button.water })
        {
            // Weapon buttons stack 2 units apart by their offset from coal in the Button enum.
            // Coal sits at y -14, and a value one past coal sits at -16.
            MakeButton(weapon, Menu.character, Menu.ready, -9f, -14f - 2f * (weapon - Button.coal));
        }
        MakeButton(Button.fight, Menu.ready, Menu.explain, -18f, -36f);
        MakeButton(Button.toMainGame, Menu.explain, Menu.toMainGame, 0f, -7f);

        string[] labels = { "ジャンプ：", "左移動：", "右移動：", "攻撃：", "ポーズ：", "メニュー操作：", "無限ライフ：", "インポッシブル：", "カーソル無効：", "リセット" };
        for (int i = 0; i < labels.Length; i++)
        {
            // (Option) i names each label after the Option member with value i, and the same value
            // goes into the option field. labels[i] is only the visible text, so the list must
            // keep Option's order.
            Add<OptionProcess>(Label(((Option) i).ToString(), -32f, 6f - 1.2f * i, labels[i]), "option", (Option) i);
        }

        // ExtraProcess gets colours without its first entry and in reverse order, which gives five
        // colours to go with its five titles.
        Add<ExtraProcess>(Make("ExtraProcess", 9f, 18f), "box", Drawn("extraBox", 9f, 18f),
            "title", Label("extraTitle", 9f, 24f, ""), "explainTxt", Label("extraTxt", 9f, 18f, ""),
            "colores", colours.Skip(1).Reverse().ToArray(),
            "titles", new[] { "石炭火力発電", "石油火力発電", "太陽光発電", "風力発電", "水力発電" });

        // Made after the buttons and options, it updates after them and shows their change at once.
        Add<MenuProcess>(Make("MenuProcess", 0f, 0f), "buttonHelp", help[0], "buttonHelpTxt", help[1], "keyHelp", help[2], "keyHelpTxt", help[3],
            "rugieObj", rugieObj, "title", title, "menues", menues, "explain", explain,
            "rugieSprite", weapons.Select(Art).ToArray());
    }

    private static void BuildMainGame()
    {
        Console.WriteLine("-- scene MainGame");
        // Made first, so even though its behaviour is added last, the object comes first in the
        // list and Engine starts and updates it before every other object in the scene.
        GameObject main = Make("MainGameProcess", 0f, 0f);
        for (int i = 0; i < 2; i++)
        {
            // Two backgrounds side by side, at x 0 and 32, the same distance as beginPos.
            Add<BackGroundProcess>(Drawn("background" + (i + 1), 32f * i, 9f), "beginPos", 32f, "speed", 2f);
        }
        for (int i = 0; i < 5; i++)
        {
            // Five meters 50 apart: battery i sits at -880 + 50 i, so battery1 is at -830.
            // meterNum carries the index.
            Add<BatteryProcess>(Panel("battery" + i, -880f + 50f * i, 480f, new Color(0f, 1f, 0f), 40f, 60f), "meterNum", i);
        }
        UiText("RugieText", -600f, 480f, "100%").AddComponent<RugieText>();
        UiText("HakText", 600f, 480f, "100%").AddComponent<HakText>();
        // The gauge starts with zero width.
        Add<GageProcess>(Panel("gage", -930f, 0f, new Color(1f, 0.3f, 0.3f), 0f, 60f), "loadMaxTime", 2f);

        // countDown[2] shows "3", [1] "2", [0] "1" and [3] the start word.
        GameObject[] countDown = { UiText("count1", -1500f, 0f, "1"), UiText("count2", -1500f, 0f, "2"), UiText("count3", -1500f, 0f, "3"), UiText("countStart", -1500f, 0f, "START!") };
        foreach (GameObject count in countDown)
        {
            count.AddComponent<MoveProcess>();
        }

        GameObject pauseMenu = Drawn("pauseMenu", -32f, 0f);
        pauseMenu.AddComponent<MoveProcess>();
        MakeButton(Button._continue, Menu.pause, Menu.pause, 16f, 11f);
        MakeButton(Button.retryP, Menu.pause, Menu.pause, 16f, 9f);
        MakeButton(Button.titleP, Menu.pause, Menu.pause, 16f, 7f);
        GameObject overMenu = Drawn("overMenu", 0f, 18f);
        overMenu.AddComponent<MoveProcess>();
        GameObject luTxt = Label("luTxt", 16f, 13f, "GAME OVER");
        // The shadow sits 0.1 to the right of luTxt and 0.1 lower.
        GameObject luTxtShadow = Label("luTxtShadow", 16.1f, 12.9f, "GAME OVER");
        MakeButton(Button.retryO, Menu.over, Menu.over, 12f, 5f);
        MakeButton(Button.titleO, Menu.over, Menu.over, 20f, 5f);

        // A half-transparent black panel covering 1920 by 1080.
        GameObject blackPanel = Panel("blackPanel", 0f, 0f, new Color(0f, 0f, 0f, 0.5f), 1920f, 1080f);
        GameObject result = Label("result", 12f, 9f, "クリアタイム\nヒット数\nHP\nスコア");
        GameObject resultScore = Label("resultScore", 20f, 9f, "");
        GameObject[] help = Help();
        GameObject explain = Explain(0f);

        // Indexed by Weapon value. Only none, water, oil and coal get a bullet prefab; the other
        // slots stay null.
        GameObject[] bullets = new GameObject[weapons.Length];
        foreach (Weapon kind in new[] { Weapon.none, Weapon.water, Weapon.oil, Weapon.coal })
        {
            // Prefabs stay outside the scene and get no Start or Update. HakProcess receives them
            // to copy.
            bullets[(int) kind] = Prefab("Bullet" + kind, 100f, 100f);
            Add<BulletProcess>(bullets[(int) kind], "objectSize", new Vector3(0.5f, 0.5f), "atk", 50);
        }
        GameObject warning = Prefab("Warning", 100f, 100f);
        warning.AddComponent<WarningProcess>();
        GameObject hak = Prefab("HakNetsdenQ", 26f, 4.625f);
        Add<HakProcess>(hak, "bulletPrefab", bullets, "warningPrefab", warning, "objectSize", new Vector3(7.25f, 7.25f), "maxHitPoint", 1200);

        // Coal's stream does 30 a second: the boss's 1200 HP last about a minute of play, as it
        // bounces at half HP.
        GameObject[] rugieKun = new GameObject[weapons.Length];
        foreach (Weapon weapon in new[] { Weapon.water, Weapon.wind, Weapon.sun, Weapon.oil, Weapon.coal })
        {
            // Coal and oil fire streams: cheap shots at a short interval. The other weapons fire
            // single shots.
            bool stream = weapon == Weapon.coal || weapon == Weapon.oil;
            GameObject shot = Prefab("Shot" + weapon, 100f, 100f);
            // Attack is 3 for coal, 2 for oil and 5 for the rest. Cost is 1 per shot for a stream
            // and 5 otherwise.
            Add<WeaponProcess>(shot, "objectSize", new Vector3(0.5f, 0.4f), "speed", 20f,
                "atk", weapon == Weapon.coal ? 3 : stream ? 2 : 5, "cost", stream ? 1 : 5);
            rugieKun[(int) weapon] = Prefab("Rugie" + weapon, 3f, 2f);
            // Only sun and wind get a healTime, sun the smaller one. The tests expect sun to
            // refill the battery faster than wind, and the other weapons not at all.
            Add<RugieProcess>(rugieKun[(int) weapon], "weaponPrefab", shot, "objectSize", new Vector3(1.5f, 2f), "maxHitPoint", 2000,
                "healTime", weapon == Weapon.sun ? 0.05f : weapon == Weapon.wind ? 0.1f : 0f,
                "maxJumpSpeed", 16f, "subJumpSpeed", 40f, "maxJumpCnt", 4, "moveSpeed", 10f, "smashSpeed", 30f,
                "maxInterval", stream ? 0.09f : 0.2f, "bulletBreak", stream ? 0.03f : 0f);
        }

        // Added last, once every object it refers to exists.
        Add<MainGameProcess>(main, "rugieKun", rugieKun, "hakNetsdenQ", hak, "countDown", countDown,
            "pauseMenu", pauseMenu, "overMenu", overMenu, "blackPanel", blackPanel, "luTxt", luTxt, "luTxtShadow", luTxtShadow,
            "result", result, "resultScore", resultScore, "buttonHelp", help[0], "buttonHelpTxt", help[1],
            "keyHelp", help[2], "keyHelpTxt", help[3], "explain", explain);
    }

    /// <summary>
    /// buttonHelp, its text, keyHelp and its text.
    /// </summary>
    private static GameObject[] Help()
    {
        GameObject buttonHelp = Drawn("buttonHelp", 0f, 0f);
        buttonHelp.AddComponent<MoveProcess>();
        GameObject keyHelp = Drawn("keyHelp", 0f, 0f);
        keyHelp.AddComponent<MoveProcess>();
        return new[] { buttonHelp, Label("buttonHelpTxt", 0f, -8f, ""), keyHelp, Label("keyHelpTxt", 0f, 8f, "") };
    }

    /// <summary>
    /// The explain panel, with how to play and which bullets heal, in the chosen weapon's colour.
    /// </summary>
    private static GameObject Explain(float x)
    {
        GameObject explain = Panel("explain", x, 0f, new Color(1f, 1f, 1f), 1600f, 900f);
        explain.AddComponent<MoveProcess>();
        // ExplainProcess gets all six colours, while ExtraProcess gets five.
        Add<ExplainProcess>(explain, "howToPlay", UiText("howToPlay", -400f, 100f, ""),
            "bulletCoal", UiText("bulletCoal", 300f, 200f, ""), "bulletOil", UiText("bulletOil", 300f, 100f, ""),
            "bulletWater", UiText("bulletWater", 300f, 0f, ""),
            "colores", colours);
        return explain;
    }

    private static void MakeButton(Button button, Menu inMenu, Menu nextMenu, float x, float y)
    {
        // The button's enum name names both its object and its four sprites, such as start-normal
        // and start-hover1.
        string name = button.ToString();
        GameObject obj = Drawn(name, x, y);
        Add<ButtonProcess>(obj, "ImgNormal", Art(name + "-normal"), "ImgHover1", Art(name + "-hover1"), "ImgHover2", Art(name + "-hover2"),
            "ImgActive", Art(name + "-active"), "button", button, "inMenu", inMenu, "nextMenu", nextMenu);
    }

    /// <summary>
    /// A UI object gets a RectTransform in place of its Transform.
    /// </summary>
    private static GameObject Make(string name, float x, float y, bool ui = false)
    {
        GameObject obj = new GameObject(name);
        if (ui)
        {
            // This must happen before the position is set. The RectTransform replaces the
            // Transform with a fresh one at the origin, so a position set earlier would be lost.
            obj.AddComponent<RectTransform>();
        }
        obj.transform.position = new Vector3(x, y);
        return obj;
    }

    private static GameObject Prefab(string name, float x, float y)
    {
        // Engine.Prefab keeps the object out of the scene's list, so it is neither shown nor
        // updated until Instantiate copies it.
        GameObject obj = Engine.Prefab(name);
        obj.transform.position = new Vector3(x, y);
        obj.AddComponent<SpriteRenderer>().sprite = Art(name);
        return obj;
    }

    private static GameObject Drawn(string name, float x, float y)
    {
        GameObject obj = Make(name, x, y);
        obj.AddComponent<SpriteRenderer>().sprite = Art(name);
        return obj;
    }

    private static GameObject Label(string name, float x, float y, string text)
    {
        GameObject obj = Make(name, x, y);
        obj.AddComponent<TextMesh>().text = text;
        return obj;
    }

    private static GameObject UiText(string name, float x, float y, string text)
    {
        GameObject obj = Make(name, x, y, true);
        obj.AddComponent<Text>().text = text;
        return obj;
    }

    private static GameObject Panel(string name, float x, float y, Color color, float width, float height)
    {
        // The later cast to RectTransform relies on ui being true here, which gives the object a
        // RectTransform.
        GameObject obj = Make(name, x, y, true);
        ((RectTransform) obj.transform).sizeDelta = new Vector2(width, height);
        obj.AddComponent<Image>().color = color;
        return obj;
    }

    private static Sprite Art(string name)
    {
        // Makes a new Sprite on every call, so two objects showing the same art hold different
        // Sprite instances with equal names.
        return new Sprite { name = name };
    }

    /// <summary>
    /// Adds a component and sets its serialized fields, given as name and value pairs.
    /// </summary>
    private static T Add<T>(GameObject obj, params object[] fields) where T : Component, new()
    {
        T component = obj.AddComponent<T>();
        // Fields come as a name followed by a value, so the list must have even length. Names are
        // looked up on T, and a private field of a base class of T is not found. A name with no
        // field makes GetField return null and SetValue throw, and a value the field can't hold
        // makes SetValue throw; either way the scene build stops.
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string) fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
