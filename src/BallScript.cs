/*
 * Moves a ball: a launch force at start, then a once-per-second tick that speeds it up by 5% and
 * lifts it if its height barely changed. Die removes the ball and charges the paddle a life.
 */
using System;
using UnityEngine;

[Serializable]
public class BallScript : MonoBehaviour
{
    public virtual void Start()
    {
        rigidbody.AddForce(100f, 300f, 0f);
    }

    public virtual void Update()
    {
    }

    public virtual void Awake()
    {
        InvokeRepeating("IncreaseVelocity", 1f, 1f);
    }

    public virtual void Check()
    {
        // Compares with the height saved one tick earlier (0 on the first tick); e.g. 2.0 then 2.3
        // differ by 0.3, so the ball jumps to 3.5.
        if (!(Mathf.Abs(rigidbody.position.y - yValue) >= 0.5f))
        {
            Debug.Log("Inside");
            Vector3 position = rigidbody.position;
            position.y = position.y + 1.2f;
            rigidbody.position = position;
        }
    }

    public virtual void IncreaseVelocity()
    {
        Check();
        rigidbody.velocity = rigidbody.velocity * 1.05f;
        yValue = rigidbody.position.y;
    }

    public virtual void Die()
    {
        UnityEngine.Object.Destroy(this.gameObject);
        GameObject val = GameObject.Find("Paddle");
        PaddleScript component = (PaddleScript) val.GetComponent("PaddleScript");
        component.LoseLife();
    }

    public virtual void Main()
    {
    }

    public float yValue;
}
