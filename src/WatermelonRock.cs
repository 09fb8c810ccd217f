/*
 * Sways the object around z toward a random tilt, flipping side each time it gets within 3
 * degrees, and if isNeedRock is set also pulses its x scale. Both loops run as coroutines started
 * in Awake and restarted on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//仅仅物体使用
public class WatermelonRock : MonoBehaviour
{
    public float ChangeDir = 1;
    public float rotateSpeed = 2f;
    /// <summary>
    /// Random.Range with ints excludes the max, so with 4 the tilt is 10, 20 or 30 degrees.
    /// </summary>
    public int RotateMaxNum = 4;//最大30度的偏角
    public float rowChangeNum;
    public Vector3 TempeulerAngles;
    public float TempDistance;
    Quaternion targetAngels;

    public bool isNeedRock;
    private float CarSocal = 0.7f;
    private float speed_Socal = 0.9f;
    private float speedSocalChange = 0.5f;
    Vector3 Temp_Socal;

    void Awake()
    {
        //一开始就随机生成一个角度
         rowChangeNum = Random.Range(1, RotateMaxNum) * 10;
        // The first target is always on the positive side; ChangeDir is only applied after the
        // first flip.
        TempeulerAngles = new Vector3(0, 0, rowChangeNum);
        StartCoroutine("LeftAndRight");
        targetAngels = Quaternion.Euler(TempeulerAngles);//获取固定的欧拉角

        if(isNeedRock)
        {
            StartCoroutine("Socal_Change");
        }
    }

    void OnEnable()
    {
       // Stops what Awake or an earlier enable started, so each coroutine runs once, and the scale
       // pulsing resumes after the object was switched off.
       StopAllCoroutines();
       StartCoroutine("LeftAndRight");
       if (isNeedRock)
       {
           StartCoroutine("Socal_Change");
       }
    }

    IEnumerator LeftAndRight()//保证左右移动  不会倒下去
    {
        while (true)
        {
            // Slerp by rotateSpeed times deltaTime eases in, slowing as the angle closes.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetAngels, rotateSpeed * Time.deltaTime);//四元数表达的旋转 渐变到一定的值
            //差值
            TempDistance = Quaternion.Angle(targetAngels, transform.rotation);
            if (TempDistance < 3)
            {
                ChangeDir = -ChangeDir;//方向改变
                rowChangeNum = Random.Range(1, RotateMaxNum) * 10;//重新随机数
                TempeulerAngles = new Vector3(0, 0, rowChangeNum * ChangeDir);
                targetAngels = Quaternion.Euler(TempeulerAngles);//获取固定的欧拉角
            }
            yield return null;
        }
    }

    IEnumerator Socal_Change()
    {
        while (true)
        {
            CarSocal += speed_Socal*Time.deltaTime;
            Temp_Socal = new Vector3(CarSocal, 1, 1);
            transform.localScale = Temp_Socal;
            // Starting at 0.7 and rising 0.9 per second, scale first passes 1 after about a third
            // of a second, then bounces between 0.9 and 1 at 0.5 per second.
            if (CarSocal > 1)
            {
                speed_Socal = -speedSocalChange;
            }else if(CarSocal < 0.9)
            {
                speed_Socal = speedSocalChange;
            }

            yield return null;
        }
    }
}
