/*
 * Drives an object that sinks when the player lands on it and then returns to its start. A player
 * collision pauses its UpAndRightMove and MoveAndDown movers and sets openDown. The ResetObj
 * coroutine then moves it down until it is below resetPointY and snaps it back to the start. There
 * it fires the rocket particles once and turns the movers back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectLeftFly : MonoBehaviour
{
    public ParticleSystem fire_Rpg;
    public float wait_FireParticleTime = 1f;
    /// <summary>
    /// Re-armed whenever the object is away from its start, so the rocket fires once per return.
    /// </summary>
    private bool fire_Rpg_IsFire = true;//标志火箭筒是否发射火箭粒子
    public ParticleSystem BoomParticle;
    public float resetPointY;//重置点
    public float YSpeed;//下按速度
    Vector3 benginPosition;
    bool openDown;
    UpAndRightMove upAndRightMove;
    MoveAndDown move_AndDown;
    bool FirstDownWaitOver;
    private void Start()
    {
        // The start is captured once, in Start; later enables reuse it.
        benginPosition = transform.localPosition;
        if (gameObject.GetComponent<UpAndRightMove>() != null)
        {
            upAndRightMove = gameObject.GetComponent<UpAndRightMove>();
        }
        if (gameObject.GetComponent<MoveAndDown>() != null)
        {
            move_AndDown = gameObject.GetComponent<MoveAndDown>();
        }
    }

    private void OnEnable()
    {
        StartCoroutine("ResetObj");
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (upAndRightMove != null)
            {
                upAndRightMove.enabled = false;
            }
            if (move_AndDown != null)
            {
                move_AndDown.enabled = false;
            }
            openDown = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Each player trigger contact emits a burst of 6 explosion particles.
            BoomParticle.Emit(6);
        }
    }

    void Particle_Fire()
    {
        fire_Rpg.Emit(2);
    }

    IEnumerator ResetObj()
    {
        while (true)
        {
            // While resting at the start, the movers are re-enabled every frame. Disabling
            // MoveAndDown on collision also stops its own coroutine through its OnDisable.
            if (transform.localPosition == benginPosition)
            {
                if (fire_Rpg_IsFire)
                {
                    fire_Rpg_IsFire = false;
                    Invoke("Particle_Fire", wait_FireParticleTime);
                }
                if (upAndRightMove != null)
                {
                    upAndRightMove.enabled = true;
                }
                if (move_AndDown != null)
                {
                    move_AndDown.enabled = true;
                }
             }
             else
            {
                fire_Rpg_IsFire = true;
            }
            if (openDown)
            {
                if(!FirstDownWaitOver)
                {
                    // The first frame of sinking waits 0.1 s.
                    yield return new WaitForSeconds(0.1f);
                    FirstDownWaitOver = true;
                }
                // The factor of 50 scales YSpeed, so a YSpeed of 0.1 sinks 5 units per second.
                transform.Translate(Vector3.down * YSpeed * Time.deltaTime * 50);
                if (transform.localPosition.y < resetPointY)
                {
                    FirstDownWaitOver = false;
                    openDown = false;
                    transform.localPosition = benginPosition;
                }
            }
            
            yield return null;

        }
    }
}
