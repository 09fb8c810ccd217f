/*
 * Plays a frame-by-frame sprite animation on a UI Image from FixedUpdate. The first array loops
 * until aniChange or ChangeAniType switches to the second array. The second array plays
 * TargetNumAni full loops and then hands back to the first.
 */
using UnityEngine;
using UnityEngine.UI;
public class RayAni : MonoBehaviour
{
    public int lowAnispeed=3;//播放动画的速度
    public Sprite[] spriteAniArray;//第一个动画图片数组
    public Sprite[] SecondSpriteAniArray;//第二个动画图片数组
    private Image objImage;
    private float tempTime;//动画播放计时
    private float waitAniTime;//动画播放等待时间
    /// <summary>
    /// Starts at -1 because it is incremented before indexing, so the first frame shown is index 0;
    /// it returns to -1 after the last frame.
    /// </summary>
    private int aniNum = -1;//动画图片访问数组序列
    private int aniNumMaxFirst;//动画数组访问第一个数组终值
    private int aniNumMaxSecond;//动画数组访问第二个数组终值
    private bool startAni;//动画播放与否的标志
    public bool IsNeedPlayerDir;//是否需要根据人物朝向改变图片朝向
    public bool aniChange;//动画需要切换标志
    bool SecondAniOpen;//第二动画播放标志
    public int TargetNumAni = 3;//目标次数
    private int SecondOver;//第二气泡播放完成次数
    private float TempDir;
    private float PlayerX;
    public int distance_Destroy=6;
    public bool IsNeedSetDestroy;
    private void OnEnable ()
    {
        objImage = gameObject.GetComponent<Image>();
        StopCoroutine("changeAni");
        if (spriteAniArray != null && spriteAniArray.Length != 0)
        {
            // The animation runs only if the first array has frames.
            startAni = true;
        }
    }

    private void OnDisable()
    {
        startAni = true;
    }

    void Awake()
    {
        // Timing assumes the default 0.02 s fixed step: tempTime grows by 0.02 per call, so a
        // larger lowAnispeed shows each frame for longer.
        waitAniTime = lowAnispeed * 0.02f;
        // The limits are read once here, so both arrays must be assigned before Awake, and later
        // size changes are not seen.
        aniNumMaxFirst = spriteAniArray.Length - 1;//动画终值
        aniNumMaxSecond = SecondSpriteAniArray.Length - 1;//第二个动画终值
    }

    void FixedUpdate()
    {
        if (aniChange)
        {
            aniChange = false;
            ChangeAniType();
        }
        if (startAni)
        {
            tempTime += 0.02f;
            if (tempTime > waitAniTime)
            {
                aniNum++;
                tempTime = 0;
                if (!SecondAniOpen)
                {
                    objImage.sprite = spriteAniArray[aniNum];
                    if (aniNum == aniNumMaxFirst)
                    {
                        aniNum = -1;
                    }
                }
                else
                {
                    objImage.sprite = SecondSpriteAniArray[aniNum];
                    if (aniNum == aniNumMaxSecond)
                    {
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

    public void ChangeAniType()
    {
        SecondAniOpen = true;
        // Resetting the index and timer makes the second animation start at its first frame on the
        // next step.
        aniNum = -1;
        tempTime = 0;
    }
}
