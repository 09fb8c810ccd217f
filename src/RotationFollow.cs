/*
 * Moves this object to followTrans's position every frame while enabled. It parents anything that
 * collides with it and unparents it on exit, so colliding objects are carried along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotationFollow : MonoBehaviour
{
    public Transform followTrans;

    void OnEnable()
    {
        StartCoroutine("FollowTrans");
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        collision.transform.SetParent(this.transform);
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.SetParent(null);
    }
    IEnumerator FollowTrans()
    {
        while (true)
        {
            this.transform.position = followTrans.position;
            yield return null;
        }
    }
}
