/*
 * Drives the Main1 level through Program.Run and checks the player, enemy, camera, countdown and
 * buttons by reading the stub's public state. The constructor reloads Main1 before every test,
 * which rebuilds the objects and clears any pending scene request. Put places the player at height
 * 1 and runs one idle frame, so any overlap at that spot fires. Of finds a named object's
 * component, the player's by default, and Value reads a key that object's Animator last set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, as the engine's state is static.
public class Jobs
{
    static T Of<T>(string name = "Charactor") => GameObject.Find(name).GetComponent<T>();
    static Transform Player => Of<Animator>().transform;
    static object Value(string key, string name = "Charactor") => Of<Animator>(name).values[key];

    static void Put(float x)
    {
        Player.position = new Vector2(x, 1);
        Program.Run("-", 1);
    }

    public Jobs() => Program.Load("Main1");

    [Fact]
    public void RunsAndTurns()
    {
        Program.Run("r", 1);
        Assert.Equal(0.5f, Player.position.x);
        Program.Run("r", 60);
        Assert.InRange(Of<Rigidbody2D>().velocity.x, 5, 5.7f);
        Assert.Equal(30f, Value("Speed"));
        Program.Run("l", 1);
        Assert.True(Of<SpriteRenderer>().flipX);
        Assert.Equal(0.1f, Of<BoxCollider2D>().offset.x);
    }

    [Fact]
    public void JumpsFromGroundOnly()
    {
        Program.Run("j", 45);
        var vy = Of<Rigidbody2D>().velocity.y;
        Assert.Equal((true, true), (Value("isjump"), Value("isFall")));
        // Pressing again in the air must not lift the body, so gravity keeps lowering the vertical
        // speed.
        Program.Run("j", 1);
        Assert.True(Of<Rigidbody2D>().velocity.y < vy);
        Program.Run("-", 50);
        Assert.Equal((false, false), (Value("isjump"), Value("isFall")));
    }

    [Fact]
    public void CountsDown()
    {
        var player = Of<PlayerController>();
        Program.Run("-", 1);
        // One frame of 0.02 s takes the shown time down to 59.98.
        Assert.Equal("59.98", player.txt.text);
        player.LimitTime = 0.1f;
        Program.Run("-", 10);
        Assert.Equal("gameover", Program.scene);
    }

    [Fact]
    public void FallsOff()
    {
        // Walking left carries the player past the ground's left edge at x -3, where nothing holds
        // it up.
        Program.Run("l", 150);
        Assert.Equal("gameover", Program.scene);
    }

    [Fact]
    public void GoalClears()
    {
        Put(17.2f);
        Assert.Equal("clear", Program.scene);
    }

    [Fact]
    public void EnemyKnocksBack()
    {
        var player = Of<PlayerController>();
        // The enemy spans x 9.5 to 10.5 and the player at 9.2 spans 8.7 to 9.7, so they overlap on
        // Put's frame.
        Put(9.2f);
        Assert.True(Of<Rigidbody2D>().velocity.x < 0);
        Assert.Equal((0f, 0f), (player.speed, player.jumpForce));
        // Speed must come back exactly 50 frames after the hit, 1 s at 0.02 s a frame.
        Program.Run("-", 49);
        Assert.Equal(0f, player.speed);
        Program.Run("-", 1);
        Assert.Equal((30f, 400f), (player.speed, player.jumpForce));
    }

    [Fact]
    public void EnemyAttacksWhenNear()
    {
        Put(0);
        Assert.False(Of<Animator>("Enemy").values.ContainsKey("Attack"));
        Put(8.5f);
        Assert.Equal(true, Value("Attack", "Enemy"));
    }

    [Fact]
    public void CameraFollows()
    {
        var camera = GameObject.Find("Camera").transform;
        Put(4);
        Assert.Equal(new Vector3(Player.position.x, Player.position.y, -10), camera.position);
        // The camera is expected to stop at x 0 rather than follow the player to the left.
        Put(-2);
        Assert.Equal(0f, camera.position.x);
    }

    [Fact]
    public void ButtonsLoadScenes()
    {
        var buttons = Of<SceneC>("Canvas");
        buttons.OnClick("Start");
        Assert.Equal("Start", SceneManager.requested);
        buttons.OnClick("Main1");
        Assert.Equal("Main1", SceneManager.requested);
        // An unknown button name leaves the earlier request as it was.
        buttons.OnClick("Quit");
        Assert.Equal("Main1", SceneManager.requested);
    }
}
