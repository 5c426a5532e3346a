/*
 * Tests of the match end: player 2 is killed by KillPlayer2, then the finish phase, the fatalities
 * chosen by the fighters' setups, and the return to the menu are checked through printed lines,
 * animation names, active child objects and Application.hasQuit.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FinishTests : Play
{
    [Fact]
    public void A_fighter_below_zero_health_dies_and_the_game_calls_for_the_finish()
    {
        string output = KillPlayer2();
        Assert.Contains("t=16.50 GAMEPLAY | OVEN 1.00 | OVEN 0.00", output);
        Assert.Contains("Player 2 died...\nFinish him!\n[audio] Prefab(Clone): finishing_move", output);
        Assert.Contains("[anim] Player2: idleFatality", output);
        Assert.Contains("[anim] Player1: fatalityMicro1", output);
        Assert.Equal(GameState.FINISH, Game.gameState);
        Color background = GameObject.Find("background1").GetComponent<SpriteRenderer>().color;
        Assert.Equal(141 / 255f, background.r, 4);
        Assert.Equal(56 / 255f, background.g, 4);
        // Player 2 starts at x = 2, so still being there after a second of holding left shows the
        // dead fighter no longer moves.
        Run("hold Horizontal_P2 -1", "wait 1");
        Assert.Equal(2, Game.player2.transform.position.x, 2);
    }

    [Fact]
    public void The_oven_fatality_happens_once_by_the_winner_and_attacks_no_longer_throw()
    {
        KillPlayer2();
        // The loser presses first and the winner presses again before 0.8 s have passed, so the
        // explosion must still be inactive at this point.
        string output = Run("press Fire1_P2", "wait 0.4", "press Fire1_P1", "wait 0.4");
        Assert.False(Game.player1.transform.FindChild("Explosion").gameObject.active);
        output += Run("wait 0.2", "press Fire2_P1", "wait 1");
        Assert.True(Game.player1.transform.FindChild("Explosion").gameObject.active);
        Assert.True(Game.player1.transform.FindChild("FireMobile").gameObject.active);
        Assert.Contains("[audio] Prefab(Clone): stove_fatality", output);
        Assert.Contains("[anim] Player2: fatality", output);
        // Splitting on the phrase gives two parts only when it was printed exactly once.
        Assert.Equal(2, output.Split("Execute Fatality").Length);
        // No Projectile exists after Fire2, so in the finish phase that attack starts the fatality
        // instead of throwing.
        Assert.Null(GameObject.Find("Projectile"));
    }

    [Fact]
    public void The_microwave_fatality_twirls_the_camera_around_player1()
    {
        // Player 1 is set up with the microwave here, which picks the fatality that twirls the
        // camera.
        Example.Setup("microwave", "oven");
        KillPlayer2();
        string output = Run("press Fire1_P1", "wait 0.9");
        // The twirl is still off 0.9 s after the press and on after 1.1 s, with its centre at
        // player 1's viewport x.
        Assert.False(Camera.main.GetComponent<Twirl>().enabled);
        output += Run("wait 0.2");
        Twirl twirl = Camera.main.GetComponent<Twirl>();
        Vector3 player1 = Camera.main.WorldToViewportPoint(Game.player1.transform.position);
        Assert.True(twirl.enabled);
        Assert.Equal(player1.x, twirl.center.x, 2);
        Assert.True(Game.player1.transform.FindChild("Fireworks").gameObject.active);
        Assert.Contains("[audio] Prefab(Clone): microwave_fatality", output);
        Assert.Contains("[anim] Player2: fatality", output);
    }

    [Fact]
    public void The_menu_returns_after_the_finish_and_escape_or_exit_quits()
    {
        KillPlayer2();
        // Ten seconds after the finish the match ends and the menu comes back, while the
        // persistent audio object is still present.
        string output = Run("wait 10");
        Assert.Contains("Match ended...\n[menu] Single Player selected", output);
        Assert.NotNull(GameObject.Find("Persistent Audio"));
        output = Run("click Multiplayer", "wait 1");
        Assert.Contains("[audio] Prefab(Clone): 3_2_1_alt", output);
        Assert.False(Application.hasQuit);
        // Escape quits from a running match; a fresh setup then shows that the Exit button quits
        // from the menu too.
        Run("key Escape", "wait 0.1");
        Assert.True(Application.hasQuit);
        Example.Setup();
        Run("click Exit");
        Assert.True(Application.hasQuit);
    }
}
