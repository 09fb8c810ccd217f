/*
 * Turns a trigger into a spring for the object tagged Player. On entry it plays a sound through
 * MusicChangePlay when game music is on and, if isNeedJump is set, sets the player's upward
 * velocity to 20, or 32 for a rocket jump. On exit it squashes its own scale toward SocalTargetX
 * and SocalTargetY and back, with one squash at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpRode : MonoBehaviour
{
    public bool isNeedJump = true;
    public int resetTimeJumpRode = 1;
    public bool isNeedRocketJump;
    public bool isNeedReset;
    /// <summary>
    /// Looked up only when isNeedJump is set, and only the jump branch uses it.
    /// </summary>
    private Rigidbody2D hero_Rig;
    public float SocalTargetX = 1.8f;
    private Vector3 OldScale;
    public float SocalTargetY = 0.2f;
    /// <summary>
    /// Blocks a second squash from starting while one is running.
    /// </summary>
    private bool isSocalChangeOver = false;
    public MusicChangePlay audioObj_Jump;

    private void Awake()
    {
        if (isNeedJump)
        {
            hero_Rig = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        }
        OldScale = this.transform.localScale;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (UiControl.gameMusicIsTrue_UiGame)
            {
                audioObj_Jump.ChangeMusicAudio(3);
            }
            if (isNeedJump)
            {
                if (isNeedRocketJump)
                {
                    hero_Rig.velocity = new Vector2(hero_Rig.velocity.x, 32f);
                }
                else
                {
                    hero_Rig.velocity = new Vector2(hero_Rig.velocity.x, 20f);
                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (!isSocalChangeOver)
            {
                isSocalChangeOver = true;
                StartCoroutine("SpriteChangeFalse");
            }
        }
    }
    IEnumerator SpriteChangeFalse()
    {
        // Waits one frame before capturing the scale that the squash returns to.
        yield return null;
        float localSocalX = this.transform.localScale.x;
        float localSocalY = this.transform.localScale.y;
        float localSocalZ = this.transform.localScale.z;


        float socalSpeed = 18f;
        // The target stretches x by SocalTargetX and flattens y by SocalTargetY. With the
        // defaults, a scale of (1,1,1) heads for (1.8,0.2,1).
        Vector3 targetJumpSocal = new Vector3(localSocalX * SocalTargetX, localSocalY * SocalTargetY, localSocalZ);
        while (true)
        {
            // The factor 18 * deltaTime depends on frame rate. At 60 fps it closes about 30% of
            // the gap per frame.
            transform.localScale = Vector3.Lerp(this.transform.localScale, targetJumpSocal, socalSpeed * Time.deltaTime);
            float vectorLength = Vector3.Distance(this.transform.localScale, targetJumpSocal);
            if (vectorLength < 0.01f)
            {
                this.transform.localScale = new Vector3(localSocalX,localSocalY,localSocalZ);
                isSocalChangeOver = false;
                break;
            }
            else
            {
                // Near the squashed shape it snaps there and retargets the captured scale. The
                // next arrival within 0.01 then restores that scale exactly and ends the loop.
                if(vectorLength < 0.08f)
                {
                    this.transform.localScale = targetJumpSocal;
                    targetJumpSocal = new Vector3(localSocalX, localSocalY, localSocalZ);
                }
            }
            yield return null;
        }
        if(isNeedJump && isNeedReset)
        {
            ResetObj();
        }
    }
    void ResetObj()
    {
        this.transform.localScale = new Vector3(OldScale.x, OldScale.y, OldScale.z);
    }
}
