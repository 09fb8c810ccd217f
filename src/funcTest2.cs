/*
 * Wiggles a UI image about its z axis and reveals a dark photo on the first tap. On enable it
 * records the resting rotation and runs a two-swing wiggle, which repeats after one-second pauses
 * while FirstTrue holds. A first tap on a dark photo starts PhotoShow's brightening and a
 * ten-swing wiggle. Once red passes 0.8, FirstTrue turns false, the wiggle ends at rest, and the
 * next tap straightens the image and shows game_ImageSelct.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class funcTest2 : MonoBehaviour
{
    Image my_Image;
    public Image image_Photo;
    Color image_Color;
    public GameObject game_ImageSelct;
    /// <summary>
    /// True until the photo is revealed; it picks the branch in StageOpen_Function and decides
    /// whether PhotoRotate loops after its last swing.
    /// </summary>
    bool FirstTrue = true;
    Quaternion OldRotation;

    //搖擺的地方
    private void OnEnable()
    {
        OldRotation = transform.localRotation;
        // Cached here, so StageOpen_Function and TrueImage need the object to have been enabled
        // first.
        my_Image = transform.GetComponent<Image>();
        
        image_Color = image_Photo.color;
        // Started by name so StageOpen_Function can stop it by name; the argument is the number of
        // swings.
        StartCoroutine("PhotoRotate", 2);
    }
    IEnumerator PhotoRotate(int TempNum)
    {
        int NumTotal_Rotate = 0;//搖擺幾次,10次的話
        int TargetNum = 10;//要搖的角度,從+過去應該-回來
        // Targets are absolute local angles of plus or minus 10 degrees, not offsets from
        // OldRotation.
        Quaternion RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));//搖擺目標角度
        Quaternion objNowRotation = transform.localRotation;
        float speedRotate = 3;//搖擺速度



        while (true)
        {
            // With rest at 0 the object steps to 3, 6 and 9. At 9 it is within 2 degrees of +10,
            // so the target flips to -10 and it swings back through 6 down to -9, where the second
            // flip aims at OldRotation.
            if (NumTotal_Rotate < TempNum)
            {
                // A target is reached within 2 degrees, more than half the 3-degree step per frame,
                // so no step can pass it unseen.
                if (Quaternion.Angle(RotateToQuaternion, objNowRotation) < 2)//搖擺完第十次會回來,不彈
                {
                    TargetNum *= -1;
                    speedRotate *= -1;
                    if (NumTotal_Rotate == TempNum - 1)//如果是搖完最後那次會回來
                    {
                        RotateToQuaternion = OldRotation;
                    }
                    else
                    {
                        RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));
                    }
                    if (Mathf.Abs(speedRotate) < 3)
                    {
                        speedRotate *= 1.2f;
                    }
                            NumTotal_Rotate++;
                }
            }
            else
            {
                if (Quaternion.Angle(RotateToQuaternion, objNowRotation) < 1)
                {
                    if(!FirstTrue)
                    break;
                    transform.localRotation = OldRotation;
                    NumTotal_Rotate = 0;//搖擺幾次,10次的話
                    TargetNum = 10;//要搖的角度,從+過去應該-回來
                    RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, TargetNum));//搖擺目標角度
                    speedRotate = 3;//搖擺速度
                    // After the pause the loop falls through and steps 3 degrees toward +10,
                    // starting the next round.
                    yield return new WaitForSeconds(1);
                }
            }



            transform.Rotate(Vector3.forward * speedRotate);

            objNowRotation = transform.localRotation;



            yield return null;
        }
    }
    public void StageOpen_Function()
    {
        if (FirstTrue)
        {
            // Stops only the coroutine started under this name; the image keeps its current tilt,
            // and the ten-swing run starts from there.
            StopCoroutine("PhotoRotate");
            // Clicks are blocked until PhotoShow re-enables them past red 0.8, or at once for a
            // bright photo.
            my_Image.raycastTarget = false;
            if (image_Photo.color.r < 0.5f)
            {
                StartCoroutine("PhotoShow");
                StartCoroutine("PhotoRotate", 10);
            }
            else
            {
                // A bright photo is already shown, so the next tap opens the selection.
                my_Image.raycastTarget = true;
                FirstTrue = false;
            }
        }
        else
        {
            transform.localRotation = OldRotation;
            game_ImageSelct.SetActive(true);
        }
    }
    IEnumerator PhotoShow()
    {
        while (true)
        {
            if(image_Photo.color.r < 1)
            {
                // Adds 0.008 per frame to every channel of the colour cached in OnEnable, so a red
                // of 0.2 passes 0.8 after about 75 frames and reaches 1 after 100.
                image_Color.r += 0.008f;
                image_Color.g += 0.008f;
                image_Color.b += 0.008f;
                image_Photo.color = image_Color;
                if (image_Photo.color.r > 0.8f)
                {
                    my_Image.raycastTarget = true;
                    FirstTrue = false;
                }
                yield return null;
            }
            else
            {
                break;
            }
        }

    }
    public void TrueImage()
    {
        StopAllCoroutines();
        image_Photo.gameObject.SetActive(false);
        game_ImageSelct.SetActive(false);
        my_Image.raycastTarget = false;

    }
}
