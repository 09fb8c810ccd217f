/*
 * Wiggles one collection picture and resets its rotation. PictureControl reads collectNumImage,
 * BackImageObj and OpenTextObj and calls Rotation_Button_Defalt and StageOpen_Function. OnEnable
 * and StageOpen_Function reset the rotation and clear IsRotate. PhotoRotate swings the picture
 * three times, then stops if button_State is 0 or repeats after a second otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rotate_Image : MonoBehaviour
{
    /// <summary>
    /// Guards against starting a second PhotoRotate; it is cleared only by initRotateImage or when
    /// the loop ends.
    /// </summary>
    bool IsRotate;
    Quaternion OldRotation;
    public int button_State;
    public int collectNumImage = 1;
    public GameObject UISelectUI;
    public GameObject BackImageObj;
    public GameObject OpenTextObj;
    void Awake()
    {
        // A collectNumImage of 100 skips looking up the child objects named backImage and
        // UnClockText.
        if (collectNumImage != 100)
        {
            BackImageObj = transform.Find("backImage").gameObject;
            OpenTextObj = transform.Find("UnClockText").gameObject;
        }

        OldRotation = transform.localRotation;
    }
    private void OnEnable()
    {
        initRotateImage();
    }

    void initRotateImage()
    {

        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        IsRotate = false;
    }

    public void StageOpen_Function()
    {
        // Stopping the coroutine first keeps it from turning the picture again after the reset.
        StopAllCoroutines();
        initRotateImage();

    }



    public void Rotation_Button_Defalt()
    {
        if (!IsRotate)
        {
            IsRotate = true;
            StartCoroutine("PhotoRotate", 3);

        }
    }
    /// <summary>
    /// Trace for TempNum 3 starting from zero at 3 degrees per frame: it flips at 9 (within 2 of
    /// 10), again at -9, and again at 9 with the start rotation as the target, then stops at 0,
    /// within 1 of it. A local OldRotation captured here is the return target.
    /// </summary>
    IEnumerator PhotoRotate(int TempNum)
    {
        Quaternion OldRotation = transform.localRotation;
        int NumTotal_Rotate = 0;
        int TargetNum = 10;


        Quaternion RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));
        Quaternion oldQuaternion = transform.localRotation;
        float speedRotate = 3f;


        while (true)
        {
            transform.Rotate(Vector3.forward, speedRotate, Space.Self);
            oldQuaternion = transform.localRotation;

            if (NumTotal_Rotate < TempNum)
            {
                if (Quaternion.Angle(RotateToQuaternion, oldQuaternion) < 2f)
                {
                    TargetNum *= -1;
                    speedRotate *= -1;
                    if (NumTotal_Rotate == TempNum - 1)
                    {
                        RotateToQuaternion = OldRotation;
                    }
                    else
                    {
                        RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));
                    }

                    if (Mathf.Abs(speedRotate) < 3f)
                    {
                        speedRotate *= 1.2f;
                    }
                    NumTotal_Rotate += 1;

                }
            }
            else
            {
                if (Quaternion.Angle(RotateToQuaternion, oldQuaternion) < 1f)
                {
                    // A button_State of 0 ends the loop and frees IsRotate; any other value
                    // restarts the cycle after one second.
                    if (button_State == 0)
                    {
                        IsRotate = false;
                        break;
                    }
                    else
                    {
                        transform.localRotation = OldRotation;
                        NumTotal_Rotate = 0;
                        TargetNum = 10;
                        RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));
                        speedRotate = 3;
                        yield return new WaitForSeconds(1);
                    }

                }

            }
            yield return null;
        }


    }


    public void RotateButton_OpenSelect()
    {
        // A nonzero button_State makes any running wiggle keep repeating.
        button_State = 3;
        UISelectUI.SetActive(true);
    }

}
