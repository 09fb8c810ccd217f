/*
 * Makes a key pop up and fall away once the player touches its trigger. After 0.2 s it drifts
 * left, eases up toward a local height of 1.5, then drops faster each frame until it is below
 * -4.2. It is switched off 2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyMove : MonoBehaviour
{
    public Transform FinalTrans;
    public float KeyMoveSpeed=1f;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine("KeyMoveStart");
        }
    }

    IEnumerator KeyMoveStart()
    {
        yield return new WaitForSeconds(0.2f);
        bool UpMove = true;
        float TopPoint = 1.5f;
        float SpeedDown = 0;
        while (true)
        {
            float pointX = transform.localPosition.x;
            if (pointX >= -3.67f)
            {
                pointX -= Time.deltaTime * 7f;
            }
            float pointY = transform.localPosition.y;
            if (TopPoint - pointY < 0.1f)
            {
                UpMove = false;
                Debug.Log("s++");
            }
            else if (pointY <= -4.2f)
            {
                break;
            }
            if (UpMove)
            {
                // Each frame covers 30% of the remaining gap to the top, so from y 0 it goes to
                // 0.45, then 0.765; once within 0.1 of the top it turns to falling.
                pointY = Mathf.Lerp(pointY, TopPoint, 0.3f);
            }
            else
            {
                // The fall speed grows by 0.6 per frame, not per second.
                SpeedDown += 0.6f;
                pointY -= Time.deltaTime * SpeedDown;
            }
            transform.localPosition = new Vector2(pointX, pointY);
            yield return null;
        }
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }
}
