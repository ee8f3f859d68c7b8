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
        UnityEngine.Object component = other.GetComponent("BallScript");
        BallScript component2 = (BallScript) component;
        if (component2 != null)
        {
            component2.Die();
        }
    }

    public virtual void Main()
    {
    }
}
