/*
 * Plays a looping sprite animation on this object's SpriteRenderer from FixedUpdate. When a
 * Player-tagged collider enters, it switches to a second sequence, plays that TargetNumAni times,
 * then returns to the first. Entry can also set HeroMove.ReWrod_PointY to distance_Destroy below
 * this object. Leaving can flip the sprite toward the player's side.
 */
using UnityEngine;

public class WaterAni : MonoBehaviour
{
    public int lowAnispeed = 3;
    public Sprite[] spriteAniArray;
    public Sprite[] SecondSpriteAniArray;//主要用于需要切换下一个状态的使用
    public int TargetNumAni = 3;
    private SpriteRenderer ObjSprite;
    public int distance_Destroy = 6;
    public bool IsNeedPlayerDir;//需要红色侦测的场景勾上，暂时系统贴图xy相等的默认right
    private bool SecondAniOpen;
    private int SecondOver;
    public bool IsNeedSetDestroy = false;

    private float TempDir;
    private float PlayerX;
    private void OnEnable()
    {
        ObjSprite = gameObject.GetComponent<SpriteRenderer>();
        StopCoroutine("changeAni");
        if (spriteAniArray != null && spriteAniArray.Length != 0)
        {
         
            startAni = true;
        }
        
    }
    private void OnDisable()
    {
     
        startAni = true;
    }
    void Awake()
    {
        // Frame time is counted in 0.02 steps; e.g. lowAnispeed 3 gives 0.06, and a frame changes
        // once the accumulated steps exceed it.
        waitAniTime = lowAnispeed * 0.02f;
        aniNumMaxFirst = spriteAniArray.Length - 1;
        aniNumMaxSecond = SecondSpriteAniArray.Length - 1;
    }
    float tempTime = 0;
    float waitAniTime = 0;
    int aniNum = 0;
    int aniNumMaxFirst = 0;
    int aniNumMaxSecond = 0;
    bool startAni = false;
    private void FixedUpdate()
    {
       
        if (startAni)
        {

            // A constant 0.02 is added rather than the real fixed step, so animation speed follows
            // the number of fixed updates, not seconds.
            tempTime += 0.02f;
            if (tempTime > waitAniTime)
            {

                // aniNum is advanced before use, so resetting it to -1 makes the next shown frame
                // index 0. The first cycle after start begins at index 1, because aniNum starts at
                // 0.
                aniNum++;
                tempTime = 0;
                if (!SecondAniOpen)
                {
                    ObjSprite.sprite = spriteAniArray[aniNum];
                    if (aniNum == aniNumMaxFirst)
                    {
                        aniNum = -1;
                    }
                }
                else
                {
                    ObjSprite.sprite = SecondSpriteAniArray[aniNum];
                    if (aniNum == aniNumMaxSecond)
                    {

                        // Counts finished plays of the second sequence. When the count reaches
                        // TargetNumAni, the first sequence resumes from index 0.
                        SecondOver++;
                        if (SecondOver == TargetNumAni)
                        {

                     
                            SecondAniOpen = false;
                            SecondOver = 0;
                        }
                        aniNum = -1;
                        
                    }
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && SecondSpriteAniArray.Length != 0)
        {
          
                // Entries while the second sequence is playing are ignored, so it is never
                // restarted mid-play.
                if (!SecondAniOpen)
                {
                    SecondAniOpen = true;
                    aniNum = -1;
                    tempTime = 0;
                    if (IsNeedSetDestroy)
                    {
                        HeroMove.ReWrod_PointY = transform.position.y - distance_Destroy;
                    }

                }
            
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            if (IsNeedPlayerDir)
            {
                PlayerX = PlayerTrans.playerTrans.position.x;
                TempDir = PlayerX - transform.position.x;
                // The sprite is flipped when the player leaves at or to the right of this object's
                // x, and unflipped when it leaves to the left.
                if (TempDir >= 0)
                {
                    ObjSprite.flipX = true;

                }
                else
                {
                    ObjSprite.flipX = false;
                }
            }
        }
    }
}
