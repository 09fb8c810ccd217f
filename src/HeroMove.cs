/*
 * Controls a 2D runner through a Rigidbody2D. Button or Space input sets flags that FixedUpdate
 * turns into a fixed rightward speed and an upward velocity of 20 for jumps, with one extra air
 * jump. Ground contact comes from three short downward raycasts in RayDecide, and collision
 * callbacks add a brief grounded grace period after stepping off an edge. Falling below
 * ReWrod_PointY + 1 starts the death state and UI effect, and falling below ReWrod_PointY resets
 * the hero through Initialize to TriggerPoint. Sounds go through the BackMusic on the ViewSprite
 * child, and static fields share state with other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HeroMove : MonoBehaviour
{
    /// <summary>
    /// A latch that makes the death branch in Update run once per fall. Initialize clears it.
    /// </summary>
    public static bool isTimeSocalIs0;
    /// <summary>
    /// The respawn position used by Initialize. It is set to the start position in Awake and again
    /// by RestartSetPoint.
    /// </summary>
    public static Vector3 TriggerPoint;

    public bool close_Initialize = false;
    /// <summary>
    /// The kill height. Below it Initialize respawns the hero, and the one-unit band just above it
    /// triggers death first. Initialize puts it back to -10.
    /// </summary>
    public static float ReWrod_PointY = -10f;

    /// <summary>
    /// Shared with BackMusic. While true, Play_RunMusic will not start the run clip again, and
    /// BackMusic's timers set it false.
    /// </summary>
    public static bool IsPlayMusic = false;
    /// <summary>
    /// While true, run and jump button presses are ignored. It is set on every physics step while
    /// dead and cleared by DIeEffectUI's rotation or by Initialize.
    /// </summary>
    public static bool IsOthertStick = false;
    public static bool isStopRun = false;
    public static float PlayerX = 0f;
    public Transform destroyTransform;

    #region//UI设置
    public bool Btn_Right_bool;
    public bool Btn_Jump_bool;
    #endregion
    #region//人物设定
    public bool IsIceRode = false;
    public bool PlayerLooksRight = true;//左边是false
    public Rigidbody2D ninjiaRig2D;
    private Vector3 MySpriteOriginalScale = new Vector3(0.7f, 0.7f, 0f);
    #endregion
    #region//人物移动测试
    public float PlayerSpeed = 1900f;
    private BoxCollider2D HeroBoxCollider;
    private float playerY;
    private float TempSpeed;
    public bool DerectorMove = false;
    public GameObject NinjaVisualRoot;
    #endregion
    #region//射线检测
    public GameObject MySpriteOBJ;
    private Vector2 playerRayCenter;
    private Vector2 colliderCenter;
    private RaycastHit2D hitLeft;
    private RaycastHit2D hitRight;
    private RaycastHit2D hitCenter;
    private Vector2 rayLeftStartPoint;
    private Vector2 rayRightStartPoint;
    public bool IsGround = false;
    public LayerMask RayLayer;
    public int jumpForce;
    public bool isColliderObj = false;
    /// <summary>
    /// While true, FixedUpdate skips RayDecide, so IsGround stays as EdgeOfTime set it for
    /// jumpWaitTime seconds.
    /// </summary>
    private bool IsChangeJumpWaitTime = false;
    private float jumpWaitTime = 0.1f;
    #endregion
    #region // 动作变量
    public Animator aniMove;
    public float HorizontalSpeed;
    public float VerticalSpeed;
    public static bool Die = false;
    /// <summary>
    /// Lets the death branch zero the velocity only on its first physics step.
    /// </summary>
    private bool SpeedZero = true;
    #endregion
    #region//粒子效果
    public ParticleSystem jumpParticle;
    public ParticleSystem moveParticle;
    public ParticleSystem downParticle;
    /// <summary>
    /// True while the MoveParticle coroutine is not running. PlayMoveParticle toggles it.
    /// </summary>
    bool closeParticleSystem = true;
    /// <summary>
    /// Set whenever the hero is airborne and consumed by DownParticle on landing, so the landing
    /// effect fires once per fall.
    /// </summary>
    private bool particleDownIsOpen = false;
    /// <summary>
    /// The first landing after this flag is set plays no landing sound and no squash.
    /// </summary>
    public bool isFirstDown = true;
    #endregion
    #region//音乐事件
    private BackMusic move_Music;
    private bool isJumpToGround = false;
    #endregion
    #region//外形拉伸变换
    public bool isSea = false;
    public bool move_Yes;
    public float temp_xHorizontalSpeed = 0f;
    private Vector3 old_Socal;
    private LineRenderer line_Render;
    private float Ysocal_View_Y;
    private float Ysocal_View_X;
    private float Ysocal_Old;
    private bool IsChangeSocaleBool = false;

    //游戏控制器
    public StageControlManage stage_Control;
    /// <summary>
    /// Scale factor applied to the box collider's offset, size and edge radius when placing the
    /// ground rays.
    /// </summary>
    private float zoomMultiples = 0.8f;
    public bool isRealMoved = true;
    #endregion

    #region 二段跳
    public bool twoJump_Bool = false;
    private bool twoJump_Bool_isSky = false;
    /// <summary>
    /// The horizontal speed Dir applies while running. Initialize resets it to 7.
    /// </summary>
    private float speedMan = 7f;

    public bool jumpFirstInput = true;
    #endregion

    #region 音乐相关
    public UiControl ui_Control;
    #endregion

    private Vector3 oldPoint_Player;
    private float tempTransPlyerOld;
    private float tempTransPlyer;
    private bool teacherImageIsTrue;

    public MusicChangePlay change_Music;

    //游戏开始默认调用
    void Start()
    {
        //初始化
        move_Music = this.transform.Find("ViewSprite").gameObject.GetComponent<BackMusic>();
        ninjiaRig2D = this.gameObject.GetComponent<Rigidbody2D>();
        // Captures the sprite's scene scale so Initialize and a turn back to the right can restore
        // it.
        MySpriteOriginalScale = MySpriteOBJ.transform.localScale;
        PlayerLooksRight = true;
        HeroBoxCollider = this.gameObject.GetComponent<BoxCollider2D>();
        if (line_Render != null)
        {
            line_Render = this.gameObject.GetComponent<LineRenderer>();
            line_Render.startWidth = 0.01f;
            line_Render.endWidth = 0.01f;
            line_Render.startColor = Color.red;
            line_Render.endColor = Color.red;
        }
        // The z scale is kept in Ysocal_Old and reused as z by SocalChangeDown.
        Ysocal_View_Y = Ysocal_Old = MySpriteOBJ.transform.localScale.z;
        Ysocal_View_X = MySpriteOBJ.transform.localScale.x;
    }
    //每次运行游戏时调用
    void Awake()
    {
        // Awake runs before OnEnable and Start, so the start position and scale are captured
        // before the first Initialize moves or rescales anything.
        oldPoint_Player = this.transform.position;
        old_Socal = this.transform.localScale;
        TriggerPoint = this.transform.position;
    }
    /// <summary>
    /// Resets the hero on every enable unless close_Initialize is set. On the first enable
    /// move_Music is still null because Start has not run yet, which is why it is checked.
    /// </summary>
    void OnEnable()
    {
        if (!close_Initialize)
        {
            if (move_Music)
            {
                move_Music.Initialize_Audio();
            }
            Initialize();
        }
    }
    public void Initialize()
    {
        #region 参数初始为最初
        aniMove.SetBool("RunMove", false);
        IsOthertStick = false;
        Btn_Right_bool = false;
        // Play_SoundStop checks move_Music for null, since it is null on the first enable.
        Play_SoundStop();
        isTimeSocalIs0 = false;
        // Detaches the hero from any object that parented it on contact, such as RotationFollow,
        // before restoring its scale and position.
        this.transform.SetParent(null);
        this.transform.localScale = old_Socal;
        PlayerLooksRight = true;
        MySpriteOBJ.transform.localScale = MySpriteOriginalScale;
        Die = false;
        change_Music.StopChangeMusicAudio();
        if (HeroBoxCollider)
        {
            HeroBoxCollider.isTrigger = false;
        }
        if (ninjiaRig2D)
        {
            ninjiaRig2D.AddForce(Vector2.zero);
            // Clears velocity and drag so the respawned hero does not keep its fall speed.
            ninjiaRig2D.velocity = Vector2.zero;
            ninjiaRig2D.drag = 0;
        }
        this.transform.eulerAngles = Vector3.zero;
        IsIceRode = false;
        this.transform.position = TriggerPoint;
        SpeedZero = true;
        IsChangeJumpWaitTime = false;
        speedMan = 7f;
        ReWrod_PointY = -10f;
        jumpFirstInput = true;
        #endregion
    }
    public void RestartSetPoint()
    {
        this.transform.position = oldPoint_Player;
        TriggerPoint = oldPoint_Player;
    }
    public void SaveStartNum_HeroMove()
    {
        ui_Control.UI0_SaveStarNum();
    }
    /// <summary>
    /// Order matters. With ReWrod_PointY at -10, a y of -9.5 starts death once, latched by
    /// isTimeSocalIs0, and a y of -10.2 respawns through the first branch.
    /// </summary>
    void Update()
    {
        //超出y
        if (this.transform.position.y < ReWrod_PointY)
        {
            Initialize();
        }
        else if (this.transform.position.y < ReWrod_PointY + 1.0f && !isTimeSocalIs0)
        {
            isTimeSocalIs0 = true;
            Die = true;
            DieMusic();
            Debug.Log("执行死亡");
            ui_Control.Die_Effect();
        }

        // Runs every frame this holds, but Play_RunMusic only acts while IsPlayMusic is false.
        if (IsGround && Btn_Right_bool && !twoJump_Bool)
        {
            Debug.Log("执行");
            Play_RunMusic();
        }

        // Space goes through the same methods as the on-screen jump button, but a keyboard press
        // only counts while grounded.
        if (Input.GetKeyDown(KeyCode.Space) && IsGround)
        {
            Button_Jump_press();
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Button_Jump_release();
        }
    }

    public void FixedUpdate()
    {
        // Publishes the current horizontal velocity in a static field for other scripts.
        PlayerX = ninjiaRig2D.velocity.x;
        if (!IsChangeJumpWaitTime)
        {
            RayDecide();
        }

        if (!Die)
        {
            Dir();
            ninjiaRig2D.freezeRotation = true;
        }
        else
        {
            // While dead, the velocity is zeroed once. After that the body spins 20 degrees and
            // moves 0.1 further along -z on each step under gravity 6, with ground and input
            // locked out.
            if (SpeedZero)
            {
                ninjiaRig2D.velocity = Vector2.zero;
                SpeedZero = false;
            }

            ninjiaRig2D.freezeRotation = false;
            ninjiaRig2D.gravityScale = 6f;
            this.transform.Rotate(Vector3.forward, 20f);
            this.transform.position -= new Vector3(0, 0, 0.1f);
            IsGround = false;
            IsOthertStick = true;
        }

        // Airborne bodies fall with gravity 6, and the landing effect is armed for the next ground
        // contact.
        if (!IsGround)
        {
            ninjiaRig2D.gravityScale = 6f;
            if (!particleDownIsOpen)
            {
                particleDownIsOpen = true;
            }
        }
        // A grounded jump sets twoJump_Bool, sets upward velocity 20 and clears Btn_Jump_bool, so
        // one press gives one jump.
        if (Btn_Jump_bool && IsGround && !isStopRun)
        {
            if (!twoJump_Bool)
            {
                twoJump_Bool = true;
            }
            ninjiaRig2D.velocity = new Vector2(ninjiaRig2D.velocity.x, 20f);
            temp_xHorizontalSpeed = ninjiaRig2D.velocity.x;
            Btn_Jump_bool = false;
            JumpParticle();
            isJumpToGround = true;
            Play_JumpSound();
        }
        //动画变量
        HorizontalSpeed = ninjiaRig2D.velocity.sqrMagnitude * 4f;

        VerticalSpeed = ninjiaRig2D.velocity.y;

        aniMove.SetBool("IsGround", IsGround);
        aniMove.SetFloat("VerticalSpeed", VerticalSpeed);
    }
    /// <summary>
    /// While the right button is held, the hero faces right, keeps the run particles going and
    /// applies speedMan unless MoveJudge has cleared move_Yes. When airborne while touching a
    /// collider, the x velocity is left to physics.
    /// </summary>
    void Dir()
    {
        if (Btn_Right_bool)
        {
            aniMove.SetBool("RunMove", true);
            if (PlayerLooksRight != true)
            {
                PlayerLooksRight = true;
                MySpriteOBJ.transform.localScale = MySpriteOriginalScale;
            }
            PlayMoveParticle();
            // Only Button_Right_press sets isRealMoved again, so MoveJudge starts once per press.
            if (isRealMoved)
            {
                isRealMoved = false;
                move_Yes = true;
                StartCoroutine("MoveJudge");
            }
            if (move_Yes && !isStopRun)
            {
                if (IsGround || !isColliderObj)
                {
                    ninjiaRig2D.velocity = new Vector2(speedMan, ninjiaRig2D.velocity.y);
                }
            }
        }
    }
    /// <summary>
    /// Samples the x position, truncated to a whole number, two seconds apart. If it has not
    /// changed, as with 12.3 and 12.9 both giving 12, the run speed stops being applied until the
    /// button is pressed again.
    /// </summary>
    IEnumerator MoveJudge()
    {
        int transPlyerOld;
        int transPlyerNew;
        while (true)
        {
            yield return null;
            transPlyerOld = (int)this.transform.position.x;
            yield return new WaitForSeconds(2f);
            transPlyerNew = (int)this.transform.position.x; 
            if(transPlyerOld == transPlyerNew)
            {
                break;
            }
        }
        move_Yes = false;
    }
    void PlayMoveParticle()
    {
        if (IsGround)
        {
            if (closeParticleSystem == true)
            {
                Debug.Log("一直执行着2");
                closeParticleSystem = false;
                StartCoroutine("MoveParticle");
            }
        }
        else
        {
            if (closeParticleSystem == false)
            {
                closeParticleSystem = true;
                StopCoroutine("MoveParticle");
            }
        }
    }
    /// <summary>
    /// Restarting MoveJudge on each press gives a fresh two-second check.
    /// </summary>
    public void Button_Right_press()
    {
        if (!IsOthertStick)
        {
            StopCoroutine("MoveJudge");
            isRealMoved = true;
            Btn_Right_bool = true;
        }
    }
    public void Button_Right_release()
    {
        Btn_Right_bool = false;
        // On the ground and off ice, releasing stops horizontal motion at once. On ice the
        // velocity is kept, and with drag reset to 0 the body slides.
        if (IsIceRode == false && IsGround == true)
        {
            playerY = ninjiaRig2D.velocity.y;
            ninjiaRig2D.velocity = new Vector2(0, playerY);
        }
    }
    public void Button_Jump_press()
    {
        if (!IsOthertStick)
        {
            Btn_Jump_bool = true;
            // The first press while airborne arms the single air jump. twoJump_Bool_isSky blocks
            // further air jumps until RayDecide finds ground.
            if (!twoJump_Bool_isSky && !IsGround && !isStopRun)
            {
                twoJump_Bool_isSky = true;
                twoJump_Bool = true;
            }
            // Applies the air jump immediately instead of through FixedUpdate. twoJump_Bool can
            // also still be true from FixedUpdate's ground jump.
            if(twoJump_Bool && !isStopRun)
            {
                Play_JumpSound();
                twoJump_Bool = false;             
                ninjiaRig2D.velocity = new Vector2(ninjiaRig2D.velocity.x, 20f);
            }
        }
    }
    public void Button_Jump_release()
    {
        if (!IsOthertStick)
        {
            Btn_Jump_bool = false;
        }
    }
    /// <summary>
    /// Casts three downward rays against RayLayer from the collider's left edge, centre and right
    /// edge. Each reaches 0.01 past the scaled half-height. A hit on the centre ray, or on exactly
    /// one edge ray, counts as ground, and landing resets the air-jump flags. DerectorMove marks
    /// the case where only the trailing ray hits: the left ray while facing right, or the right ray
    /// while facing left.
    /// </summary>
    private void RayDecide()
    {
        colliderCenter = HeroBoxCollider.offset;
        playerRayCenter = ninjiaRig2D.position + colliderCenter * zoomMultiples;
        float edgeRadius = HeroBoxCollider.edgeRadius * zoomMultiples * 2f;
        // The edge rays start just inside the collider. With size.x 1 and no edge radius, (0.8 -
        // 0.02) * 0.5 puts them 0.39 from the centre.
        rayLeftStartPoint = playerRayCenter + (HeroBoxCollider.size.x * zoomMultiples + edgeRadius - 0.02f) * 0.5f * Vector2.left;
        rayRightStartPoint = playerRayCenter + (HeroBoxCollider.size.x * zoomMultiples + edgeRadius - 0.02f) * 0.5f * Vector2.right;
        float playerOldY = HeroBoxCollider.size.y * 0.5f * zoomMultiples + 0.01f;
        hitLeft = Physics2D.Raycast(rayLeftStartPoint, Vector3.down, playerOldY, RayLayer);
        hitCenter = Physics2D.Raycast(playerRayCenter, Vector3.down, playerOldY, RayLayer);
        hitRight = Physics2D.Raycast(rayRightStartPoint, Vector3.down, playerOldY, RayLayer);

        //此处是在勾函数上OK
        if (hitLeft.collider && !hitRight.collider && !hitCenter.collider)
        {
            if (IsGround == false && !Die)
            {
                IsGround = true;
                twoJump_Bool = false;
                twoJump_Bool_isSky = false;
            }
            if (isColliderObj)
            {
                DownParticle();
            }
            if (PlayerLooksRight == true)
            {
                DerectorMove = true;
            }
            return;
        }
        //此处是在反勾函数上
        else if (hitRight.collider && !hitLeft.collider && !hitCenter.collider)
        {
            if (IsGround == false && !Die)
            {
                IsGround = true;
                twoJump_Bool = false;
                twoJump_Bool_isSky = false;
            }
            if (isColliderObj)
            {
                DownParticle();
            }

            if (PlayerLooksRight == false)
            {
                DerectorMove = true;
            }
            return;
            // 此处是在中间与左侧下在地面 
        }
        else if (hitCenter.collider)
        {
            if (IsGround == false && !Die)
            {
                IsGround = true;
                twoJump_Bool = false;
                twoJump_Bool_isSky = false;
            }
            if (isColliderObj)
            {
                DownParticle();
            }
            DerectorMove = false;
            return;

        }
        // Reached only when no ray pattern matched: no hit, or the two edge rays without the centre.
        IsGround = false;
    }
    //跳跃时拉伸效果
    IEnumerator SocalChangeDown()
    {
        // Squashes the sprite's y scale from 0.7 toward 0.6, closing half the gap each frame. It
        // then eases back to 0.7 at 30% per frame and sets y and z to 0.7. The x scale is reread
        // each frame so a turn is kept.
        float targetY = 0.6f;
        float speed_Socal = 0.5f;
        Ysocal_View_Y = 0.7f;
        while (true)
        {
            Ysocal_View_X = MySpriteOBJ.transform.localScale.x;
            MySpriteOBJ.transform.localScale = new Vector3(Ysocal_View_X, Ysocal_View_Y, Ysocal_Old);
            if (Mathf.Abs(targetY - Ysocal_View_Y) <= 0.01f)
            {
                if (targetY != 0.7f)
                {
                    speed_Socal = 0.3f;
                    targetY = 0.7f;
                }
                else
                {
                    IsChangeSocaleBool = false;
                    MySpriteOBJ.transform.localScale = new Vector3(Ysocal_View_X, 0.7f, 0.7f);
                    break;
                }
            }
            else
            {
                Ysocal_View_Y = Mathf.Lerp(Ysocal_View_Y, targetY, speed_Socal);
            }
            yield return null;
        }
    } // 跳跃的缩放
    /// <summary>
    /// isJumpToGround is set by a ground jump, so only the first contact after one sets the squash
    /// flag.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (isJumpToGround)
        {
            isJumpToGround = false;
            if (!IsChangeSocaleBool)
            {
                IsChangeSocaleBool = true;
            }
        }
    }
    /// <summary>
    /// Tracks any current contact. Dir uses it to decide whether to set speed in the air, and
    /// RayDecide plays the landing effect only while it is true.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        isColliderObj = true;
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        isColliderObj = false;
        // Leaving a collider while only the trailing ray hit starts a grace period. EdgeOfTime
        // treats the hero as grounded for jumpWaitTime (0.1 s) with raycasts paused, so a jump
        // pressed just after running off an edge still works.
        if(DerectorMove == true)
        {
            IsChangeJumpWaitTime = true;
            StartCoroutine("EdgeOfTime");
        }
    }
    IEnumerator EdgeOfTime()
    {
        DerectorMove = false;
        ninjiaRig2D.gravityScale = 6f;
        IsGround = true;
        yield return new WaitForSeconds(jumpWaitTime);
        IsChangeJumpWaitTime = false;
    }

    #region 播放粒子效果
    IEnumerator MoveParticle()
    {
        yield return new WaitForSeconds(0.4f);
        while (true)
        {
            // HorizontalSpeed is the squared velocity times 4, so 15 means about 1.94 units per
            // second, and running at 7 gives 196. When the loop ends, closeParticleSystem stays
            // false until the hero is airborne again.
            if (IsGround && HorizontalSpeed > 15f)
            {
                moveParticle.Emit(6);
            }
            else
            {
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }
        StopCoroutine("MoveParticle");
    } // 人物移动状态下粒子状态
    void JumpParticle()
    {
        jumpParticle.Emit(10);
        StopCoroutine("MoveParticle");
    } // 人物跳跃时候的粒子
    void DownParticle()
    {
        // Consumes the airborne flag so the landing sound and particles fire once per fall.
        if (particleDownIsOpen == true && IsGround)
        {
            Play_JumpDown();
            particleDownIsOpen = false;
            downParticle.Emit(6);
        }
    } 
    #endregion
    #region 音乐测试
    /// <summary>
    /// IsPlayMusic lets Run_Audio start only once, even though Update calls this every frame.
    /// </summary>
    void Play_RunMusic()
    {
        if (!IsPlayMusic)
        {
            Debug.Log("IsPlayMusic");
            IsPlayMusic = true;
            move_Music.Run_Audio();
            Debug.Log("播放声音");
        }
    }
    void Play_JumpSound()
    {
        move_Music.JumpSound_Audio();
    }
    void Play_JumpDown()
    {
        // The first landing only clears the flag, with no sound and no squash.
        if (isFirstDown)
        {
            isFirstDown = false;
        }
        else
        {
            move_Music.JumpDown_Audio();
            StartCoroutine("SocalChangeDown");
        }
        
    }
    public void Play_SoundStop()
    {
        if (move_Music != null)
        {
            move_Music.Play_AudioStop();
        }
    }
    public void DieMusic()
    {
        move_Music.Die_Audio();
    } 
    #endregion
}
