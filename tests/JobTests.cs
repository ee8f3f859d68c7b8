/*
 * Checks the scripts by what they leave visible: HUD texts, paddle and ball transforms and
 * velocities, scene contents and the loaded level's name. Each test rebuilds level1 with
 * Program.Level1 and then drives Engine.Step, which starts new scripts before any Update.
 * Collisions and triggers are sent by hand with SendMessage, since the stub has no physics.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One test a job, through the start's level1; one class, so that they run in turn.
public class JobTests
{
    /// <summary>
    /// Instantiate names a copy after its original plus "(Clone)", and Level1 takes the prefab out
    /// of the scene, so this finds only a spawned ball, or null when none is in the scene.
    /// </summary>
    static GameObject Ball() => GameObject.Find("Ball(Clone)");
    static string Text(string name) => GameObject.Find(name).GetComponent<GUIText>().text;
    /// <summary>
    /// xUnit builds a new instance for each test, so these static counters are reset before every
    /// test; Engine.Clear inside Level1 resets the scene, invokes, time and input.
    /// </summary>
    public JobTests() { BrickScript.numOfBricks = 0; BrickScript.levelCount = 1; } // a fresh run
    static float PaddleX() => GameObject.Find("Paddle").transform.position.x;
    static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(deltaTime);
    }

    [Fact]
    public void StartShowsHudAndSpawnsTheFirstBall()
    {
        Program.Level1();
        Engine.Step(0.25f);
        Assert.Equal("Score: 0", Text("guiScore"));
        Assert.Equal("Lives: 3", Text("guiLives"));
        Assert.Equal(new Vector3(0f, 0.5f, 0f), Ball().transform.position);

        Program.Level1().GetComponent<PaddleScript>().ballPref = null;
        // The stub's Debug.Log writes through Console.WriteLine, so redirecting Console.Out
        // captures the logged message.
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Engine.Step(0.25f);
        Assert.Contains("No Link to the ball", log.ToString());
        Assert.Null(Ball());
    }

    [Fact]
    public void KeyboardMovesThePaddleBetweenTheWalls()
    {
        Program.Level1();
        Input.horizontal = 1f;
        Engine.Step(0.25f);
        Assert.Equal(1.25f, PaddleX());
        Engine.Step(1f);
        Assert.Equal(3.34f, PaddleX());
        Input.horizontal = -1f;
        Engine.Step(2f);
        Assert.Equal(-3.34f, PaddleX());
    }

    [Fact]
    public void MouseDragSnapsThePaddleUnclamped()
    {
        Program.Level1();
        Input.mouseButton0 = true;
        Input.mousePosition = new Vector3(5f, 2f, 0f);
        // The stub's camera ray starts at the screen point and Physics.Raycast hits at that
        // origin, so the hit x equals the mouse x, 5, which lies beyond the keyboard's ±3.34.
        Frames(2, 0.25f);
        Assert.Equal(5f, PaddleX());
    }

    [Fact]
    public void NewBallIsLaunchedOnce()
    {
        Program.Level1();
        Input.horizontal = 1f;
        Engine.Step(0.25f);
        Rigidbody ball = Ball().rigidbody;
        Assert.Equal(new Vector3(1.25f, 0.5f, 0f), ball.position);
        // The stub never moves a body by its velocity, so the ball stays at its spawn point above
        // the paddle's x while the launch sets the velocity.
        Engine.Step(0.25f);
        Assert.Equal(new Vector3(1.25f, 0.5f, 0f), ball.position);
        Assert.Equal(new Vector3(100f, 300f, 0f), ball.velocity);
    }

    [Fact]
    public void PaddleContactPushesTheBallSideways()
    {
        GameObject paddle = Program.Level1();
        Engine.Step(0.25f);
        Collider own = paddle.GetComponent<Collider>(), other = Ball().GetComponent<Collider>();
        paddle.SendMessage("OnCollisionEnter", new Collision { contacts = new[] {
            new ContactPoint { point = new Vector3(0.5f, 0f, 0f), thisCollider = own, otherCollider = other },
            new ContactPoint { point = new Vector3(0.5f, 0f, 0f), thisCollider = other, otherCollider = other } } });
        Assert.Equal(new Vector3(250f, 300f, 0f), Ball().rigidbody.velocity);
    }

    [Fact]
    public void BallSpeedsUpEverySecondAndLeavesFlatLoops()
    {
        Program.Level1();
        Frames(2, 1f);
        Rigidbody ball = Ball().rigidbody;
        ball.position = ball.position + new Vector3(0f, 0.5f, 0f);
        Engine.Step(1f);
        Assert.Equal(1f, ball.position.y);
        Engine.Step(1f);
        Assert.Equal(2.2f, ball.position.y, 3);
        Frames(7, 1f);
        // Dividing by 300, the launch's vertical speed, gives the growth over the further seconds,
        // compared to two decimals.
        Assert.Equal(1.63f, ball.velocity.y / 300f, 2);
    }

    [Fact]
    public void LosingBallsCostsLivesUntilGameOver()
    {
        Program.Level1();
        Engine.Step(0.25f);
        // Clearing level1 loads level2, whose bricks are rebuilt here and started by the next
        // step, so the lives are lost in level2.
        ClearBricks();
        Program.Bricks();
        Engine.Step(0.25f);
        GameObject field = GameObject.Find("DeathField"), first = Ball();
        field.SendMessage("OnTriggerEnter", GameObject.Find("Paddle").GetComponent<Collider>());
        Assert.Equal("Lives: 3", Text("guiLives"));
        field.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
        Assert.Equal("Lives: 2", Text("guiLives"));
        Assert.DoesNotContain(first, Engine.scene);
        field.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        field.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        Assert.Equal("Lives: 0", Text("guiLives"));
        Assert.Null(GameObject.Find("Paddle"));
        Assert.Equal("gameOver", Application.loadedLevelName);

        Program.Level1(); // a new game, with level2's bricks left
        Engine.Step(0.25f);
        ClearBricks();
        Assert.Equal("level2", Application.loadedLevelName);
    }

    [Fact]
    public void BricksChangeTextureAndScoreWhenDestroyed()
    {
        Program.Level1();
        Engine.Step(0.25f);
        List<GameObject> bricks = Engine.scene.FindAll(o => o.name == "Brick");
        foreach (string texture in new[] { "orange", "yellow", "green" })
        {
            // FindAll keeps scene order, so bricks[1] is the second brick Program.Bricks made, the
            // one with 4 hit points; its first three hits give orange, yellow and green.
            bricks[1].SendMessage("OnCollisionEnter", new Collision());
            Assert.Equal(texture, bricks[1].GetComponent<Renderer>().material.mainTexture.name);
        }
        bricks[0].SendMessage("OnCollisionEnter", new Collision());
        Assert.DoesNotContain(bricks[0], Engine.scene);
        Assert.Equal("Score: 1", Text("guiScore"));
    }

    static void ClearBricks()
    {
        // FindAll returns a separate list, so bricks leaving the scene do not disturb the loop;
        // each brick is hit until it is gone.
        foreach (GameObject brick in Engine.scene.FindAll(o => o.name == "Brick"))
            while (Engine.scene.Contains(brick))
                brick.SendMessage("OnCollisionEnter", new Collision());
    }

    [Fact]
    public void ClearingALevelLoadsTheNextOne()
    {
        GameObject paddle = Program.Level1();
        Engine.Step(0.25f);
        GameObject ball = Ball();
        ClearBricks();
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.Same(paddle, GameObject.Find("Paddle"));
        Assert.Equal("Score: 2", Text("guiScore"));
        Assert.Equal("Lives: 3", Text("guiLives"));
        Assert.DoesNotContain(ball, Engine.scene);
        Assert.NotNull(Ball());

        // The stub's LoadLevel only removes objects not kept and loads nothing, so level2's bricks
        // and death field are built again here.
        Program.Bricks();
        Engine.Step(0.25f);
        ClearBricks();
        Assert.Equal("level3", Application.loadedLevelName);
    }
}
