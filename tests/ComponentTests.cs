/*
 * Tests of single components driven through the shared Play helpers: menu buttons printing their
 * selection, sound that outlives a scene load, letter spacing applied to a text's vertex list, and
 * a wall told to ignore collisions with two moving objects. Each test reads printed lines or final
 * object state, not internal fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Play
{
    [Fact]
    public void Menu_buttons_raise_on_select_only_while_interactable()
    {
        // Setup selects Single Player on its own, so that line is already printed before any
        // hover.
        Assert.Contains("[menu] Single Player selected", Capture(() => Example.Setup()));
        Assert.Equal("[menu] Multiplayer selected\n", Run("hover Multiplayer"));
        GameObject.Find("Exit").GetComponent<Selectable>().interactable = false;
        // Once Exit is not interactable, neither hovering nor selecting it in code may print
        // anything, so the joined output must be empty.
        Assert.Equal("", Run("hover Exit") + Capture(() => GameObject.Find("Exit").GetComponent<Selectable>().Select()));
    }

    [Fact]
    public void Persistent_audio_survives_a_scene_load_and_calls_back_when_done()
    {
        bool called = false;
        // The callback only sets a flag, so the test can check when it fires relative to the waits
        // below.
        Assert.Contains("[audio] Prefab(Clone): hit_big", Capture(() => PersistentAudioController.Play("Audio/hit_big", () => called = true)));
        // The sound object must survive this scene change; it is still found after 0.5 s and gone,
        // with the callback run, after 1.1 s in total.
        Application.LoadLevel("menu");
        Run("wait 0.5");
        Assert.False(called);
        Assert.NotNull(GameObject.Find("Prefab(Clone)"));
        Run("wait 0.6");
        Assert.True(called);
        Assert.Null(GameObject.Find("Prefab(Clone)"));
    }

    [Theory]
    [InlineData(TextAnchor.UpperLeft, 0)]
    [InlineData(TextAnchor.MiddleCenter, -0.5f)]
    [InlineData(TextAnchor.LowerRight, -1)]
    public void Letter_spacing_moves_each_letter_of_each_line_by_the_alignment(TextAnchor alignment, float first)
    {
        GameObject label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        text.text = "ab\ncd";
        text.fontSize = 20;
        text.alignment = alignment;
        LetterSpacing letterSpacing = label.AddComponent<LetterSpacing>();
        letterSpacing.spacing = 5;
        // Twenty blank vertices are four per character of "ab\ncd", counting the newline.
        List<UIVertex> verts = Enumerable.Repeat(new UIVertex(), 20).ToList();
        letterSpacing.ModifyVertices(verts);
        // Each following letter on a line sits one unit further right, and the newline's vertices
        // stay at 0; alignment shifts a two-letter line by 0, -0.5 or -1.
        float[] letters = { first, first + 1, 0, first, first + 1 };
        Assert.Equal(letters.SelectMany(x => Enumerable.Repeat(x, 4)), verts.Select(v => v.position.x));
    }

    [Fact]
    public void Ignore_collision_lets_objects_pass_through_without_a_trigger()
    {
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider2D>();
        // The projectile comes from its prefab, so it has its own Rigidbody2D and Projectile
        // component, while the box gets its parts here.
        GameObject projectile = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Projectile"));
        GameObject box = new GameObject("Box");
        box.AddComponent<BoxCollider2D>();
        box.AddComponent<Rigidbody2D>().gravityScale = 0;
        foreach (GameObject mover in new[] { projectile, box })
        {
            mover.transform.position = new Vector3(-2, 0, 0);
            mover.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        }
        // Both movers start at x = -2 with speed 5; after one second the box should be past x = 2
        // and the projectile should still exist, so neither was stopped by the wall.
        wall.AddComponent<IgnoreCollision>().targetObjects = new[] { projectile, box };
        Run("wait 1");
        Assert.NotNull(projectile.GetComponent<Projectile>());
        Assert.True(box.transform.position.x > 2);
    }
}
