/*
 * Swings this object's local z rotation back and forth between 0 and 180 degrees at 450 degrees
 * per second, pausing a second at each end. At 180 it enables moveRight, and at 0 it enables
 * moveLeft.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RotateFire : MonoBehaviour
{
    public UpAndRightMove moveRight;
    public UpAndRightMove moveLeft;

    void Awake()
    {
    }

    void OnEnable()
    {
        StartCoroutine("rotateFire");
    }

    private void OnDisable()
    {
        // Disabling stops the sweep, and re-enabling restarts it from the current angle.
        StopAllCoroutines();
    }

    IEnumerator rotateFire()
    {
        // A starting angle above 180 triggers the first branch on the first frame.
        float temp_localRotate = this.transform.localEulerAngles.z;
        float speed_Temp = 450f;
        while (true)
        {
            temp_localRotate += speed_Temp * Time.deltaTime;
            Vector3 temp_Vec = new Vector3(0f, 0f, temp_localRotate);
            this.transform.localRotation = Quaternion.Euler(temp_Vec);
            // The counter keeps its overshoot past the clamp, so the next reversed step brings it
            // back under 180.
            if (temp_localRotate > 180f)
            {
                moveRight.enabled = true;
                temp_Vec = new Vector3(0f, 0f, 180f);
                this.transform.localRotation = Quaternion.Euler(temp_Vec);
                speed_Temp = -450f;
                yield return new WaitForSeconds(1f);
            }
            else if (temp_localRotate < 0f)
            {
                moveLeft.enabled = true;
                temp_Vec = new Vector3(0f, 0f, 0f);
                this.transform.localRotation = Quaternion.Euler(temp_Vec);
                speed_Temp = 450f;
                // One 180-degree sweep takes 0.4 seconds.
                yield return new WaitForSeconds(1f);
            }
            yield return null;
        }
    }
}
