/*
 * Controls the player's paddle, which also keeps score and lives for the whole game. Start marks
 * the paddle and both GUI text objects to survive scene loads, so bricks and balls in later levels
 * reach it by name and the totals carry over. A ball is spawned at start, after each lost life and
 * in each newly loaded level, and the next Update releases it. Losing the last life resets the
 * brick statics and loads the game-over scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PaddleScript : MonoBehaviour
{
    public PaddleScript()
    {
        paadleSpeed = 5f;
        lives = 3;
    }

    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("guiLives"));
        UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("guiScore"));
        GameObject val = GameObject.Find("guiLives");
        guiLives = (GUIText) val.GetComponent("GUIText");
        GameObject val2 = GameObject.Find("guiScore");
        guiScore = (GUIText) val2.GetComponent("GUIText");
        // The lives text is written by SpawnBall instead, and only when a ball prefab is linked.
        guiScore.text = RuntimeServices.op_Addition("Score: ", score);
        SpawnBall();
    }

    public virtual void SpawnBall()
    {
        if (ballPref == null)
        {
            Debug.Log("No Link to the ball");
        }
        else
        {
            Vector3 position = transform.position;
            Vector3 vector = position + new Vector3(0f, 0.5f, 0f);
            ourBall = (GameObject) UnityEngine.Object.Instantiate(ballPref, vector, Quaternion.identity);
            guiLives.text = RuntimeServices.op_Addition("Lives: ", lives);
        }
    }

    public virtual void increaseScore(int scoreValue)
    {
        score = score + scoreValue;
        guiScore.text = RuntimeServices.op_Addition("Score: ", score);
    }

    public virtual void LoseLife()
    {
        lives--;
        guiLives.text = RuntimeServices.op_Addition("Lives: ", lives);
        if (lives > 0)
        {
            SpawnBall();
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
            // These statics persist across scenes, so they are reset here; otherwise a new game
            // would start with the old brick count and level number.
            BrickScript.numOfBricks = 0;
            BrickScript.levelCount = 1;
            Application.LoadLevel("gameOver");
        }
    }

    public virtual void OnLevelWasLoaded()
    {
        SpawnBall();
    }

    public virtual void Update()
    {
        float d = paadleSpeed * Time.deltaTime;
        float axis = Input.GetAxis("Horizontal");
        transform.Translate(d * axis, 0f, 0f);
        Vector3 position = this.transform.position;
        // Keeps the paddle between x of -3.34 and 3.34 after keyboard movement, preserving y and
        // z.
        if (position.x > 3.34f)
        {
            Vector3 position2 = this.transform.position;
            float num = position2.y;
            Vector3 position3 = this.transform.position;
            this.transform.position = new Vector3(3.34f, num, position3.z);
        }
        Vector3 position4 = this.transform.position;
        if (position4.x < -3.34f)
        {
            Vector3 position5 = this.transform.position;
            float num2 = position5.y;
            Vector3 position6 = this.transform.position;
            this.transform.position = new Vector3(-3.34f, num2, position6.z);
        }
        // Holding the left mouse button snaps x to where the cursor ray hits a collider. This runs
        // after the clamp, so an out-of-range hit stands until the next frame clamps it.
        if (Input.GetMouseButton(0))
        {
            Camera main = Camera.main;
            Vector3 mousePosition = Input.mousePosition;
            ray = main.ScreenPointToRay(mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                float num3 = hit.point.x;
                Vector3 position7 = this.transform.position;
                position7.x = num3;
                this.transform.position = position7;
            }
        }
        // Releases a freshly spawned ball: it is placed 0.5 above the paddle, made non-kinematic
        // and pushed up and to the right. Dropping the reference makes this happen only once per
        // spawn.
        if (ourBall != null)
        {
            Rigidbody rigidbody = ourBall.rigidbody;
            Vector3 position8 = transform.position;
            Vector3 vector2 = position8 + new Vector3(0f, 0.5f, 0f);
            rigidbody.position = vector2;
            rigidbody.isKinematic = false;
            rigidbody.AddForce(100f, 300f, 0f);
            ourBall = null;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] contacts = collision.contacts;
        for (int index = 0; index < contacts.Length; index++)
        {
            ContactPoint val = contacts[index];
            if (val.thisCollider == collider)
            {
                // Pushes the other body sideways by 300 times the contact's offset from the paddle
                // center. For example, a hit 0.4 right of center gives +120 and 0.4 left gives
                // -120, which steers the ball.
                float x = val.point.x;
                float num = this.transform.position.x;
                float num2 = x - num;
                Rigidbody rigidbody = val.otherCollider.rigidbody;
                rigidbody.AddForce(300f * num2, 0f, 0f);
            }
        }
    }

    public virtual void Main()
    {
    }

    private Ray ray;

    private RaycastHit hit;

    public float paadleSpeed;

    public GameObject ballPref;

    public GameObject ourBall;

    public int lives;

    public GUIText guiLives;

    public int score;

    public GUIText guiScore;
}
