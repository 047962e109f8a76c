/*
 * Calls the menu, pause and move rules on bare MenuProcess, MainGameProcess and MoveProcess
 * instances, checking their answers without running any frames. Only the last test attaches
 * MoveProcess to a GameObject and watches its position change.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void MenuCursorRingsVisitEveryButtonAndUnderUndoesOver()
    {
        MenuProcess menu = new MenuProcess();
        // Each ring lists its buttons in OverButton order; a ring of one button maps to itself.
        Button[][] rings = {
            new[] { Button.battle, Button.extra, Button.settings },
            new[] { Button.coal, Button.water, Button.wind, Button.sun, Button.oil },
            new[] { Button.start }, new[] { Button.fight }, new[] { Button.toMainGame } };
        foreach (Button[] ring in rings)
        {
            for (int i = 0; i < ring.Length; i++)
            {
                // The modulo wraps the last button to the first, so OverButton(settings) is
                // battle; UnderButton must undo each step.
                Assert.Equal(ring[(i + 1) % ring.Length], menu.OverButton(ring[i]));
                Assert.Equal(ring[i], menu.UnderButton(menu.OverButton(ring[i])));
            }
        }
        // Buttons outside these rings, and none itself, give none.
        Assert.Equal(Button.none, menu.OverButton(Button._continue));
        Assert.Equal(Button.none, menu.UnderButton(Button.none));
    }

    [Fact]
    public void EscapeTargets()
    {
        MenuProcess menu = new MenuProcess();
        // Title and explain are their own targets, and toMainGame goes back to the title.
        Assert.Equal(Menu.title, menu.BackMenu(Menu.title));
        Assert.Equal(Menu.title, menu.BackMenu(Menu.home));
        Assert.Equal(Menu.home, menu.BackMenu(Menu.character));
        Assert.Equal(Menu.home, menu.BackMenu(Menu.settings));
        Assert.Equal(Menu.home, menu.BackMenu(Menu.extra));
        Assert.Equal(Menu.character, menu.BackMenu(Menu.ready));
        Assert.Equal(Menu.explain, menu.BackMenu(Menu.explain));
        Assert.Equal(Menu.title, menu.BackMenu(Menu.toMainGame));
    }

    [Fact]
    public void PauseMenuCyclesAndOverMenuSwaps()
    {
        MainGameProcess game = new MainGameProcess();
        // The pause ring runs _continue, titleP, retryP and back to _continue.
        Assert.Equal(Button.titleP, game.OverButton(Button._continue));
        Assert.Equal(Button.retryP, game.OverButton(Button.titleP));
        Assert.Equal(Button._continue, game.OverButton(Button.retryP));
        foreach (Button button in new[] { Button._continue, Button.retryP, Button.titleP, Button.retryO, Button.titleO })
        {
            Assert.Equal(button, game.UnderButton(game.OverButton(button)));
        }
        // The two over-menu buttons swap in both directions, so OverButton and UnderButton agree
        // on them.
        Assert.Equal(Button.titleO, game.OverButton(Button.retryO));
        Assert.Equal(Button.titleO, game.UnderButton(Button.retryO));
        Assert.Equal(Button.none, game.UnderButton(Button.battle));
    }

    [Fact]
    public void CurvesRunFromZeroToOne()
    {
        MoveProcess move = new MoveProcess();
        // Each curve maps 0 to 0 and 1 to 1 to four decimals.
        foreach (System.Func<float, float> curve in new System.Func<float, float>[] { move.OutSinMove, move.OutSin2Move, move.OutExpMove, move.InExpMove, move.OutBackMove })
        {
            Assert.Equal(0f, curve(0f), 4);
            Assert.Equal(1f, curve(1f), 4);
        }
        // OutBack overshoots to 1.25 at the halfway point, OutExp is past 0.9 there, and InExp is
        // still under 0.1.
        Assert.Equal(1.25f, move.OutBackMove(0.5f), 4);
        Assert.True(move.OutExpMove(0.5f) > 0.9f);
        Assert.True(move.InExpMove(0.5f) < 0.1f);
    }

    [Fact]
    public void MoveSettlesOnItsTargetAndRestartsOnlyForANewOne()
    {
        GameObject panel = new GameObject("panel");
        MoveProcess move = panel.AddComponent<MoveProcess>();
        // Repeating Move with an unchanged target keeps one motion going, which after forty calls
        // has ended exactly on the target.
        for (int i = 0; i < 40; i++)
        {
            move.Move(new Vector3(10f, 0f, 0f), 0.5f, MoveFunction.outExp);
        }
        Assert.Equal(new Vector3(10f, 0f, 0f), panel.transform.localPosition);
        // A new target starts a new motion from the current position; with inExp the first step
        // moves y only slightly towards 20, and x stays at 10.
        move.Move(new Vector3(10f, 20f, 0f), 1f, MoveFunction.inExp);
        Assert.Equal(10f, panel.transform.localPosition.x);
        Assert.True(panel.transform.localPosition.y > 0f && panel.transform.localPosition.y < 1f);
    }
}
