/*
 * Tests of a running match driven by typed commands: the countdown, AI behaviour, movement limits,
 * slams, projectiles and their cooldowns, and the health bar, music and camera that follow the
 * fight. Times assume the 1 s and 3.5 s stages that the first test shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : Play
{
    [Fact]
    public void Multiplayer_starts_a_match_after_the_countdown()
    {
        string output = Run("click Multiplayer", "wait 1", "wait 3.5");
        // The START line is printed after the first second, and GAMEPLAY after 4.5 s in total.
        Assert.Contains("t=1.00 START | OVEN 1.00 | OVEN 1.00 | Player1 -2.00,-2.00 | Player2 2.00,-2.00", output);
        Assert.Contains("t=4.50 GAMEPLAY", output);
        Assert.True(Fighter(1).isAlive && Fighter(2).isAlive && !Fighter(2).isAI);
    }

    [Fact]
    public void Single_player_AI_walks_to_player1_and_hurts_it()
    {
        Run("click Single Player", "wait 7");
        Assert.True(Fighter(2).isAI);
        // After 7 s the AI has crossed from x = 2 to the range around player 1's start at -2 and
        // has taken some of its health.
        Assert.InRange(Game.player2.transform.position.x, -3.5f, -0.5f);
        Assert.True(Fighter(1).health < 1);
    }

    [Fact]
    public void Fighters_move_only_in_play_stop_jump_and_face_each_other()
    {
        // Holding right through the first 4 s must leave player 1 at -2, since the match is not
        // yet in play.
        Run("click Multiplayer", "hold Horizontal_P1 1", "wait 4");
        Assert.Equal(-2, Game.player1.transform.position.x, 2);
        Run("wait 0.25");
        // The upper bound allows at most 8 units per second for the 0.25 s of walking.
        Assert.InRange(Game.player1.transform.position.x, -1.9f, -2 + 8 * 0.25f);
        Run("hold Horizontal_P1 0", "wait 1");
        float x = Game.player1.transform.position.x;
        Run("press Jump_P1", "wait 0.2");
        Assert.True(Game.player1.transform.position.y > -1);
        Run("wait 0.8");
        // A jump rises above -1 within 0.2 s, lands back on -2 by 1 s, and does not change x.
        Assert.Equal(-2, Game.player1.transform.position.y, 2);
        Assert.Equal(x, Game.player1.transform.position.x, 2);
        Run("hold Horizontal_P1 1", "wait 0.5");
        Assert.True(Game.player1.transform.localScale.x < 0 && Game.player2.transform.localScale.x > 0);
        Run("wait 3");
        // After 3 more seconds of walking right, player 1 is held within the Game.minX to
        // Game.maxX bounds.
        Assert.InRange(Game.player1.transform.position.x, Game.minX, Game.maxX);
    }

    [Fact]
    public void A_slam_hurts_an_opponent_in_reach_but_never_its_own_fighter()
    {
        // Walking right 0.3 s puts player 1 in reach of player 2 for the slams that follow.
        Run("click Multiplayer", "wait 4.1", "hold Horizontal_P1 1", "wait 0.3", "hold Horizontal_P1 0", "wait 1");
        string output = Run("press Fire1_P1", "wait 0.1");
        Assert.Contains("[audio] Prefab(Clone): hit_small", output);
        // One slam takes 0.05; player 1's own health stays at 1.
        Assert.Equal(0.95f, Fighter(2).health, 3);
        Assert.Equal(1f, Fighter(1).health);
        Assert.NotNull(Game.player2.transform.FindChild("Damage4(Clone)"));
        Run("press Fire1_P1", "wait 0.5");
        // A second slam 0.1 s after the first does nothing, yet one 0.6 s after that lands, giving
        // 0.90.
        Assert.Equal(0.95f, Fighter(2).health, 3);
        Assert.Null(Game.player2.transform.FindChild("Damage4(Clone)"));
        Run("press Fire1_P1", "wait 0.1");
        Assert.Equal(0.90f, Fighter(2).health, 3);
    }

    [Fact]
    public void Projectiles_hurt_the_opponent_one_at_a_time_after_their_cooldowns()
    {
        Run("click Multiplayer", "wait 4.1", "press Fire3_P1", "wait 0.1");
        // The big projectile moves at 5, and while it flies Fire2 produces no Projectile.
        Assert.Equal(5, GameObject.Find("BigProjectile").GetComponent<Rigidbody2D>().velocity.x);
        string output = Run("press Fire2_P1", "wait 0.1");
        Assert.Null(GameObject.Find("Projectile"));
        output += Run("wait 1");
        Assert.Contains("[audio] Prefab(Clone): hit_big", output);
        // One big hit takes 0.25.
        Assert.Equal(0.75f, Fighter(2).health, 3);
        Run("press Fire2_P1", "wait 0.1");
        // A small projectile moves at 10; another press 0.6 s later yields none, and the first hit
        // leaves 0.65, so it took 0.10.
        Assert.Equal(10, GameObject.Find("Projectile").GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 0.5", "press Fire2_P1", "wait 0.1");
        Assert.Null(GameObject.Find("Projectile"));
        Assert.Equal(0.65f, Fighter(2).health, 3);
        Run("press Fire3_P1", "wait 0.1");
        // Less than 2 s after the first big shot, Fire3 still produces nothing.
        Assert.Null(GameObject.Find("BigProjectile"));
        Run("press Fire2_P2", "wait 1");
        // Player 2's projectile costs player 1 the same 0.10 and leaves player 2 untouched.
        Assert.Equal(0.9f, Fighter(1).health, 3);
        Assert.Equal(0.65f, Fighter(2).health, 3);
    }

    [Fact]
    public void Projectiles_that_meet_and_at_a_wall_are_destroyed()
    {
        // Shots fired 0.5 s apart from both sides meet and both vanish without damage.
        Run("click Multiplayer", "wait 4.1", "press Fire2_P2", "wait 0.5", "press Fire2_P1", "wait 0.5");
        Assert.Null(GameObject.Find("Projectile"));
        Assert.Equal(1f, Fighter(1).health);
        Assert.Equal(1f, Fighter(2).health);
        // After 2 s walking left, player 1 stands at the wall, so its next shot is destroyed
        // within 0.1 s and plays hit_small.
        string output = Run("hold Horizontal_P1 -1", "wait 2", "press Fire2_P1", "wait 0.1");
        Assert.Null(GameObject.Find("Projectile"));
        Assert.Contains("[audio] Prefab(Clone): hit_small", output);
    }

    [Fact]
    public void Health_bars_music_and_camera_follow_the_fight()
    {
        Run("click Multiplayer", "wait 4.1", "press Fire3_P1", "wait 1");
        Image bar = GameObject.Find("Health Bar 2").transform.FindChild("Mask").GetComponent<Image>();
        // After one 0.25 big hit, the bar's fill matches player 2's 0.75 health, filling from
        // origin 1.
        Assert.Equal(0.75f, bar.fillAmount, 3);
        Assert.Equal(1, bar.fillOrigin);
        // The second AudioSource on Game is expected at 0.25, the same as the health player 2 has
        // lost.
        Assert.Equal(0.25f, GameObject.Find("Game").GetComponents<AudioSource>()[1].volume, 3);
        Run("hold Horizontal_P1 -1", "wait 3");
        Vector3 p1 = Game.player1.transform.position, p2 = Game.player2.transform.position;
        // The camera's x stays at the fighters' midpoint, and its size stays between 5.5 and 10.
        Assert.Equal((p1.x + p2.x) / 2, Camera.main.transform.position.x, 2);
        Assert.InRange(Camera.main.orthographicSize, 5.5f, 10);
    }
}
