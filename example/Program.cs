// The start: the host's part that Unity plays in the game. It builds level1 as its scene would hold it,
// steps frames with input, sends the engine's messages and prints what the player would see.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    // A game from level1: an empty scene and level1's objects.
    public static GameObject Level1()
    {
        Engine.Clear();
        Application.loadedLevelName = "level1";
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<Collider>();
        ball.AddComponent<BallScript>();
        Engine.scene.Remove(ball); // a prefab is an asset, not a scene object
        new GameObject("guiLives").AddComponent<GUIText>();
        new GameObject("guiScore").AddComponent<GUIText>();
        GameObject paddle = new GameObject("Paddle");
        paddle.AddComponent<PaddleScript>().ballPref = ball;
        paddle.AddComponent<Collider>();
        Bricks();
        return paddle;
    }

    // The bricks (1 and 4 hit points) and the death field of a level; level2 has the same layout.
    public static void Bricks()
    {
        foreach (int hitPoints in new[] { 1, 4 })
        {
            GameObject brick = new GameObject("Brick");
            brick.AddComponent<Renderer>();
            BrickScript script = brick.AddComponent<BrickScript>();
            script.hitPoints = hitPoints;
            script.orange = new Texture2D { name = "orange" };
            script.yellow = new Texture2D { name = "yellow" };
            script.green = new Texture2D { name = "green" };
        }
        new GameObject("DeathField").AddComponent<DeathFieldScript>();
    }

    public static void Main()
    {
        GameObject paddle = Level1();
        Frames("start", 1, 0.25f);
        Input.horizontal = 1f;
        Frames("right held", 3, 0.25f);
        Input.horizontal = 0f;
        Input.mouseButton0 = true;
        Input.mousePosition = new Vector3(1f, 0f, 0f);
        Frames("mouse drag to x 1", 1, 0.125f);
        paddle.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = new Vector3(1.5f, 0f, 0f),
            thisCollider = paddle.GetComponent<Collider>(), otherCollider = GameObject.Find("Ball(Clone)").GetComponent<Collider>() } } });
        Frames("hit 0.5 right", 0, 0f);
        Frames("one second", 4, 0.25f);
        Frames("two seconds", 4, 0.25f);
        List<GameObject> bricks = Engine.scene.FindAll(o => o.name == "Brick");
        foreach (GameObject brick in new[] { bricks[1], bricks[1], bricks[1], bricks[0], bricks[1] })
        {
            brick.SendMessage("OnCollisionEnter", new Collision());
            Frames("brick hit: " + brick.GetComponent<Renderer>().material.mainTexture?.name, 0, 0f);
        }
        Bricks();
        Frames("level2 starts", 1, 0.25f);
        while (Application.loadedLevelName != "gameOver")
        {
            GameObject.Find("DeathField").SendMessage("OnTriggerEnter", GameObject.Find("Ball(Clone)").GetComponent<Collider>());
            Frames("ball lost", 0, 0f);
            Engine.Step(0.25f);
        }
    }

    // Steps the frames, then prints what the player sees.
    static void Frames(string step, int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(deltaTime);
        Rigidbody ball = GameObject.Find("Ball(Clone)")?.rigidbody;
        Console.WriteLine($"{step,-20} {GameObject.Find("guiScore").GetComponent<GUIText>().text} | "
            + $"{GameObject.Find("guiLives").GetComponent<GUIText>().text} | {Application.loadedLevelName} | "
            + $"paddle x {GameObject.Find("Paddle")?.transform.position.x} | ball {ball?.position} v {ball?.velocity}");
    }
}
