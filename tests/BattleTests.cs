/*
 * Drives whole battles through the same text commands the host reads, with Play booting the scenes
 * and running frames. The tests check GameManager's static fields and the objects' printed lines.
 * Every frame lasts exactly 1/60 s, so times in seconds become frame counts: ten seconds are 600
 * frames and three quarters of a second are 45. A tap spends two frames, so tapping keys also
 * moves the game on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Play begins 241 frames into MainGame; the boss's first bullets can touch the player only about a
/// second later, so checks of the battery before then see no hits.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Two taps of S move the weapon cursor from coal past oil to sun, in the order the Menu scene
    /// lays out the weapon buttons. One more tap reaches wind, and no taps keep coal.
    /// </summary>
    private const string Sun = "tap S\ntap S\n";

    [Fact]
    public void CountdownThenPlayAndTheExplainPanel()
    {
        Play.Boot(Play.ToExplain + "tap Space\nwait 89\n");
        Assert.InRange(Play.Find("count3").transform.position.x, -5f, 0f);
        Assert.Equal(-1500f, Play.Find("count2").transform.position.x);
        Play.Run("press D\nwait 150\n");
        Assert.Equal(1500f, Play.Find("count3").transform.position.x);
        Assert.InRange(Play.Find("count1").transform.position.x, 1f, 1500f);
        Assert.False(GameManager.gameStart);
        // While gameStart is false, holding D does nothing, so the player stays at its starting x
        // of 3.
        Assert.Equal(3f, Play.Rugie.x);
        Play.Run("wait 5\nrelease D\n");
        Assert.True(GameManager.gameStart);
        Assert.True(Play.Rugie.x > 3f);
        Assert.InRange(Play.Find("countStart").transform.position.x, -1499f, 0f);
        // Once play starts, the explain panel has moved off to -1920.
        Assert.Equal(-1920f, Play.Find("explain").transform.position.x);

        // Pausing, moving to the second pause button and pressing it restarts MainGame, and the
        // retry no longer shows the explain panel.
        Play.Run("tap Escape\ntap S\ntap Space\nwait\n");
        Assert.False(Play.Find("explain").activeSelf);
    }

    [Fact]
    public void PlayerJumpsMovesAndIsKnockedBack()
    {
        Play.Battle();
        Play.Run("tap W\n");
        // The player starts at y 2, so the jump shows within the tap's two frames.
        Assert.InRange(Play.Rugie.y, 2.1f, 2.3f);
        Play.Run("wait 8\npress W\nwait 10\n");
        Assert.True(Play.Rugie.y > 3.5f);
        Play.Run("release W\nwait\npress W\nwait 5\nrelease W\nwait\npress W\nwait 5\nrelease W\nwait\npress W\nwait 5\nrelease W\nwait\n");
        // By now the jumps have taken 10 from the battery, and a further press of W no longer
        // lifts the player.
        Assert.Equal(GameManager.RugieMaxHitPoint - 10, GameManager.RugieHitPoint);
        float y = Play.Rugie.y;
        Play.Run("press W\nwait\nrelease W\n");
        Assert.True(Play.Rugie.y < y);

        Play.Run("press A\nwait 20\nrelease A\n");
        // Twenty frames of walking left stop at 1.75 rather than going further.
        Assert.Equal(1.75f, Play.Rugie.x);
        Play.Run("press D\n");
        // Walking right reaches the boss, and being knocked back returns the player to 1.75.
        Play.Until(() => Play.Rugie.x > 21f);
        Play.Until(() => Play.Rugie.x == 1.75f, 60);
        Play.Run("release D\n");
    }

    [Fact]
    public void StreamShotsCostBatteryAndHitTheBoss()
    {
        Play.Battle();
        Play.Run("press Space\nwait 30\n");
        int shots = Play.Count<WeaponProcess>();
        Assert.True(shots >= 4);
        // Each stream shot costs 1, so the battery has dropped by exactly the number of shots
        // alive.
        Assert.Equal(GameManager.RugieMaxHitPoint - shots, GameManager.RugieHitPoint);
        Play.Until(() => GameManager.HakHitPoint < 1200);
        // The first hit takes coal's attack of 3 from 1200.
        Assert.Equal(1197, GameManager.HakHitPoint);
        Play.Run("release Space\nwait\n");
        // A boss that has been hit is drawn at alpha 0.1.
        Assert.Contains("sprite HakNetsdenQ (1, 1, 1, 0.1)", Play.Shown("HakNetsdenQ(Clone)"));
    }

    [Fact]
    public void SingleShotsFireOncePerPressAndLeaveTheArena()
    {
        Play.Battle("tap W\n");
        GameManager.infiniteLife = true;
        // Holding Space for 20 frames still fires one shot, and that shot leaves the arena without
        // touching the boss.
        Play.Run("press W\nwait 24\nrelease W\nwait\npress W\nwait 24\nrelease W\nwait\npress W\nwait 20\npress Space\nwait 20\n");
        Assert.Equal(1, Play.Count<WeaponProcess>());
        Play.Run("release Space\nrelease W\n");
        Play.Until(() => Play.Count<WeaponProcess>() == 0, 120);
        Assert.Equal(1200, GameManager.HakHitPoint);
    }

    [Fact]
    public void BossAttacksInItsFivePatternsAndBouncesAtHalfHp()
    {
        Play.Battle();
        GameManager.infiniteLife = true;
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<int> attacks = new List<int>();
        List<float> times = new List<float>();
        Play.Until(() =>
        {
            // seen.Add is true only for bullets not met before, so each attack's new bullets are
            // counted once.
            List<GameObject> made = Engine.Objects.Where(o => o.GetComponent<BulletProcess>() != null && seen.Add(o)).ToList();
            if (made.Count > 0)
            {
                // Each attack gets a signature: its new bullets plus 1000 for each warning
                // present, so 4064 means four warnings and 64 bullets.
                attacks.Add(made.Count + 1000 * Engine.Objects.Count(o => o.GetComponent<WarningProcess>() != null));
                times.Add(GameManager.gameSec);
            }
            return attacks.Count == 4;
        });
        Assert.InRange(times[0], 0.5f, 0.55f);
        Assert.All(attacks, a => Assert.Contains(a, new[] { 96, 100, 4064, 4096, 50 }));
        // Zip pairs each time from the second on with the one before it, so every gap between
        // attacks must lie between 3.45 and 4.05 s.
        Assert.All(times.Skip(1).Zip(times), t => Assert.InRange(t.First - t.Second, 3.45f, 4.05f));
        Assert.Equal(4.625f, Play.With<HakProcess>().transform.position.y);

        // At half of 1200, the boss rises to y 13.375, 8.75 above its start, and then comes back
        // down.
        GameManager.HakHitPoint = 600;
        Play.Until(() => Play.With<HakProcess>().transform.position.y == 13.375f, 200);
        Play.Until(() => Play.With<HakProcess>().transform.position.y == 4.625f, 200);
    }

    [Fact]
    public void BulletsExpireAfterTenSeconds()
    {
        Play.Battle();
        GameManager.infiniteLife = true;
        Play.Until(() => Play.Count<BulletProcess>() > 0);
        List<GameObject> first = Engine.Objects.Where(o => o.GetComponent<BulletProcess>() != null).ToList();
        // After 590 frames, under the 600 that make ten seconds, the first bullets still exist.
        // After 12 more frames the total passes 600, and all of them are gone.
        Play.Run("wait 590\n");
        Assert.Contains(first, b => Engine.Objects.Contains(b));
        Play.Run("wait 12\n");
        Assert.DoesNotContain(first, b => Engine.Objects.Contains(b));
    }

    [Fact]
    public void BulletsHurtOrHealByKind()
    {
        Play.Battle(Sun);
        Play.Until(() => GameManager.hitCnt > 0);
        // Each boss bullet that hits takes its attack of 50.
        Assert.Equal(GameManager.RugieMaxHitPoint - 50 * GameManager.hitCnt, GameManager.RugieHitPoint);
        Play.Run("wait\n");
        // A player that has been hit is drawn at alpha 0.1.
        Assert.Contains("(1, 1, 1, 0.1)", Play.Shown("Rugiesun(Clone)"));

        // Coal has no healTime, so any rise here comes from a bullet. The rise must either fill
        // the battery or be a multiple of a twentieth of the maximum, which is 100 if the maximum
        // is 2000.
        Play.Battle();
        int hp = 0, hits = 0;
        Play.Until(() =>
        {
            // healed holds when the battery has risen since the last frame without a new hit.
            bool healed = GameManager.hitCnt == hits && GameManager.RugieHitPoint > hp && hp > 0;
            if (!healed)
            {
                hp = GameManager.RugieHitPoint;
                hits = GameManager.hitCnt;
            }
            return healed;
        }, 3 * 3600);
        // Two coal bullets may touch the player in one frame.
        Assert.True(GameManager.RugieHitPoint == GameManager.RugieMaxHitPoint || (GameManager.RugieHitPoint - hp) % (GameManager.RugieMaxHitPoint / 20) == 0);
    }

    [Fact]
    public void InfiniteLifeLosesNothingAndImpossibleModeEndsAtTheFirstHurt()
    {
        Play.Battle(Sun);
        GameManager.infiniteLife = true;
        // The tapped shot costs nothing either.
        Play.Run("tap Space\n");
        Play.Until(() => GameManager.hitCnt > 2);
        Assert.Equal(GameManager.RugieMaxHitPoint, GameManager.RugieHitPoint);
        Assert.False(GameManager.gameOver);

        Play.Battle(Sun);
        GameManager.impossibleMode = true;
        Play.Until(() => GameManager.hitCnt > 0);
        // Impossible mode ends the game at the first hit, though that hit still takes only its
        // usual 50.
        Assert.True(GameManager.gameOver);
        Assert.Equal(GameManager.RugieMaxHitPoint - 50 * GameManager.hitCnt, GameManager.RugieHitPoint);
    }

    [Fact]
    public void SunAndWindRefillTheBatterySunTheFaster()
    {
        // Measures the battery regained over the 12 frames after one shot.
        int Regained(string pick)
        {
            Play.Battle(pick);
            Play.Run("tap Space\n");
            int low = GameManager.RugieHitPoint;
            Play.Run("wait 12\n");
            return GameManager.RugieHitPoint - low;
        }
        int sun = Regained(Sun);
        int wind = Regained(Sun + "tap S\n");
        Assert.True(sun > wind && wind > 0);
        // Coal regains nothing.
        Assert.Equal(0, Regained(""));
    }

    [Fact]
    public void HudMetersPercentagesGaugeAndBackground()
    {
        Play.Battle();
        // Five meters share the battery: at 50 %, battery1 is full, battery2 is half and battery3
        // is empty.
        GameManager.RugieHitPoint = GameManager.RugieMaxHitPoint / 2;
        Play.Run("wait\n");
        Assert.Equal("050%", Play.Text("RugieText"));
        Assert.Equal("battery1 (-830, 480) image (0, 1, 0, 1) size (40, 60)", Play.Shown("battery1"));
        Assert.Contains("image (0, 1, 0, 0.5)", Play.Shown("battery2"));
        Assert.Contains("image (0, 1, 0, 0)", Play.Shown("battery3"));
        GameManager.RugieHitPoint = GameManager.RugieMaxHitPoint * 15 / 100;
        Play.Run("wait\n");
        // At 15 %, the first meter shows 0.75 of its fifth and turns red.
        Assert.Contains("image (1, 0, 0, 0.75)", Play.Shown("battery0"));
        GameManager.infiniteLife = true;

        RectTransform gage = (RectTransform) Play.Find("gage").transform;
        Play.Run("wait 30\n");
        Assert.InRange(gage.sizeDelta.x, 400f, 600f);
        Play.Run("wait 100\n");
        GameManager.HakHitPoint = 900;
        Play.Run("wait 2\n");
        Assert.Equal(1395f, gage.sizeDelta.x, 2);
        // 900 of 1200 shows as 075%, always in three digits.
        Assert.Equal("075%", Play.Text("HakText"));

        Transform background = Play.Find("background1").transform;
        Assert.True(background.position.x < 0f);
        // The first background slides left, then wraps around to about 32, its beginPos.
        Play.Until(() => background.position.x > 0f, 1200);
        Assert.InRange(background.position.x, 31.9f, 32f);

        GameManager.gameOver = true;
        Play.Run("wait\n");
        // Game over empties the meters.
        Assert.Contains("image (0, 1, 0, 0)", Play.Shown("battery0"));
    }

    [Fact]
    public void PauseMenuContinueRetryAndTitle()
    {
        Play.Battle();
        Play.Run("tap Escape\nwait 60\n");
        Assert.True(GameManager.gamePause);
        Assert.StartsWith("pauseMenu (0, 0)", Play.Shown("pauseMenu"));
        Assert.True(Play.Find("blackPanel").activeSelf);
        float sec = GameManager.gameSec;
        Play.Run("tap Escape\n");
        Assert.False(GameManager.gamePause);
        // Only one of the tap's two frames adds to gameSec.
        Assert.Equal(sec, GameManager.gameSec - 1f / 60f, 4);

        Play.Run("tap Escape\ntap S\ntap S\n");
        // Two taps of S move the cursor from _continue to titleP, and a third wraps back to
        // _continue.
        Assert.Equal(Button.titleP, GameManager.selectButton[(int) Menu.pause]);
        Assert.Equal("タイトル画面に戻ります。", Play.Text("buttonHelpTxt"));
        Play.Run("tap S\ntap Space\n");
        Assert.False(GameManager.gamePause);

        Assert.Contains("-- scene MainGame", Play.Run("tap Escape\ntap S\ntap Space\n"));
        Assert.False(GameManager.fromMainMenu);
        // W wraps upward from _continue to titleP, which returns to the title.
        Assert.Contains("-- scene Menu", Play.Run("tap Escape\ntap W\ntap Space\nwait\n"));
        Assert.Equal(Menu.title, GameManager.nowMenu);
    }

    [Fact]
    public void GameOverBringsTheOverMenuWhoseButtonsWaitThreeQuartersOfASecond()
    {
        Play.Battle();
        Play.Until(LowBatteryMeetsABullet);
        Assert.True(GameManager.RugieHitPoint <= 0);
        // 40 frames plus two taps make 44, one short of the 45 that the over menu's buttons wait,
        // so this Space does nothing. After 10 more frames, the retry goes through.
        Play.Run("wait 40\ntap Escape\ntap Space\n");
        Assert.False(GameManager.gamePause);
        Assert.Equal(Menu.over, GameManager.nowMenu);
        Assert.Null(Play.With<RugieProcess>());
        Assert.Equal("000%", Play.Text("RugieText"));
        Assert.Equal("GAME OVER", Play.Text("luTxt"));
        Assert.Contains("-- scene MainGame", Play.Run("wait 10\ntap Space\n"));

        Play.Run("wait 250\n");
        Play.Until(LowBatteryMeetsABullet);
        // S moves the cursor from retryO to titleO.
        Assert.Contains("-- scene Menu", Play.Run("wait 50\ntap S\ntap Space\n"));
    }

    /// <summary>
    /// Keeps the battery at 1 until a bullet takes it to 0.
    /// </summary>
    private static bool LowBatteryMeetsABullet()
    {
        GameManager.RugieHitPoint = GameManager.gameOver ? GameManager.RugieHitPoint : Math.Min(GameManager.RugieHitPoint, 1);
        return GameManager.gameOver;
    }

    [Fact]
    public void ClearShowsVictoryTheResultWithTheBatteryBonusAndLogsTheAchievementOnce()
    {
        Play.Battle();
        GameManager.HakHitPoint = 1;
        string output = Play.Run("press Space\n") + Play.Until(() => GameManager.gameClear) + Play.Run("release Space\nwait 60\n");
        Assert.Equal("VICTORY!", Play.Text("luTxt"));
        Assert.Equal("VICTORY!", Play.Text("luTxtShadow"));
        Assert.True(Play.Find("result").activeSelf);
        Assert.StartsWith("overMenu (0, 0)", Play.Shown("overMenu"));
        // Worked example: 60 s, 2 hits and half the battery left score 1000000 - 120000 - 20000 +
        // 50000 = 910000.
        int score = 1000000 - (int) (GameManager.clearTime * 2000f) - GameManager.hitCnt * 10000 + (int) (GameManager.RugieHitPointRate * 100000);
        string shown = string.Format("{0:F3}s\n{1}\n{2:D3}%\n{3}", GameManager.clearTime, GameManager.hitCnt, (int) Math.Ceiling(100f * GameManager.RugieHitPointRate), score);
        Assert.Equal(shown, Play.Text("resultScore"));
        Assert.True(GameManager.RugieHitPointRate > 0f);
        // The achievement line, 0, is printed once over the whole clear, not once per frame.
        Assert.Single(output.Split('\n'), line => line == "0");
    }
}
