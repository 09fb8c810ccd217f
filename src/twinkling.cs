/*
 * Makes a UI Text blink by moving its alpha between 0 and 1 in a coroutine that runs while the
 * component is enabled, keeping the text's own RGB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class twinkling : MonoBehaviour
{
    private float speed_ColorChnage = 5;
    public Text newBestTextName;
    public Color tempColor_Best;
    void Awake()
    {
        newBestTextName = gameObject.GetComponent<Text>();
        tempColor_Best = newBestTextName.color;
    }
    private void OnEnable()
    {
        StartCoroutine("ColorChangeText");
    }
    private void OnDisable()
    {
        StopCoroutine("ColorChangeText");
    }
    IEnumerator ColorChangeText()
    {
        while (true)
        {
            // Direction flips only at or past an end, so alpha can step slightly beyond 0 or 1
            // before turning. At 1.2 per second one fade takes about 0.83 s. If the starting alpha
            // lies strictly between 0 and 1, the first steps use the initial speed of 5.
            if (tempColor_Best.a >= 1)
            {
                speed_ColorChnage = -1.2f;
            }
            else if (tempColor_Best.a <= 0)
            {
                speed_ColorChnage = 1.2f;
            }
            tempColor_Best.a += speed_ColorChnage * Time.deltaTime;
            gameObject.GetComponent<Text>().color = tempColor_Best;
            
            yield return null;
        }
    }
   
}
