/*
 * Tracks live bricks in a static tally that all bricks share and that survives scene loads. Each
 * hit costs one point and retextures the brick. At zero points the brick awards its score to the
 * paddle. Clearing the last brick loads the next numbered level.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BrickScript : MonoBehaviour
{
    public BrickScript()
    {
        scoreValue = 1;
        hitPoints = 1;
        level = "level";
    }

    public virtual void Start()
    {
        numOfBricks++;
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Textures reflect the points left after this hit: a 4-point brick turns orange, then
        // yellow, then green, and dies on the fourth hit.
        hitPoints--;
        if (hitPoints == 3)
        {
            renderer.material.mainTexture = orange;
        }
        if (hitPoints == 2)
        {
            renderer.material.mainTexture = yellow;
        }
        if (hitPoints == 1)
        {
            renderer.material.mainTexture = green;
        }
        if (hitPoints == 0)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        UnityEngine.Object.Destroy(this.gameObject);
        GameObject val = GameObject.Find("Paddle");
        PaddleScript component = (PaddleScript) val.GetComponent("PaddleScript");
        component.increaseScore(scoreValue);
        numOfBricks--;
        if (numOfBricks == 0)
        {
            levelCount++;
            // Builds the scene name from the prefix and the counter; e.g. "level" and 2 give
            // "level2" once the first level is cleared.
            Application.LoadLevel(RuntimeServices.op_Addition(level, levelCount));
        }
    }

    public virtual void Main()
    {
    }

    public int scoreValue;

    public int hitPoints;

    public string level;

    public Texture2D green;

    public Texture2D orange;

    public Texture2D yellow;

    [System.NonSerialized]
    public static int numOfBricks;

    [System.NonSerialized]
    public static int levelCount = 1;
}
