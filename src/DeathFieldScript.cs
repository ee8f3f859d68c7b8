/*
 * Acts as a trigger zone: a collider entering it that carries a BallScript is told to die, and
 * other colliders are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class DeathFieldScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        BallScript ball = (BallScript) other.GetComponent("BallScript");
        if (ball != null)
        {
            ball.Die();
        }
    }

    public virtual void Main()
    {
    }
}
