/*
 * Shows a level-clear coin with a pop. Each time the object is enabled the coin is hidden; after
 * WaitTimeCoin seconds a sound plays, the original colour returns and the uniform scale eases
 * toward 0.8 and then toward 1. Awake caches the colour and scale that OnEnable and CoinChange
 * restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//過關金幣

public class CoinEffect : MonoBehaviour
{
    public float WaitTimeCoin;
    Color CoinColor;
    Color ColorOrigenCoin;
    Color ColorTargetColor;
    Image CoinImage;
    public MusicChangePlay audioObj_Change_Coin;
    public Vector2 OrigenSocal;

    void Awake()
    {
        // Runs before CoinImage is cached, which works because the coroutine's first step only
        // waits.
        StartCoroutine("CoinChange");

        CoinImage = gameObject.GetComponent<Image>();
        ColorTargetColor = ColorOrigenCoin = CoinImage.color;
        // Overwrites any Inspector value, so OnEnable restores the scale the object had at Awake.
        OrigenSocal = transform.localScale;
    }

    private void OnEnable()
    {
        transform.localScale = OrigenSocal;

        // Stops the one Awake started, so a single coroutine plays the sound and drives the scale.
        StopCoroutine("CoinChange");
        StartCoroutine("CoinChange");
        // Only alpha is zeroed, so the coin stays invisible during the wait and keeps its RGB.
        ColorTargetColor.a = 0;
        CoinImage.color = ColorTargetColor;
    }
    
    //金幣拿到時
    IEnumerator CoinChange()
    {
        yield return new WaitForSeconds(WaitTimeCoin);

        audioObj_Change_Coin.ChangeMusicAudio(1);
        CoinImage.color = ColorOrigenCoin;
        float Self_SocalCoin_x = transform.localScale.x;
        float SocalCoin_Target = 0.8f;
        float SpeedSocalCoin = 0.3f;

        while (true)
        {
            // Each frame covers 30% of the remaining gap. From 1.0 the scale goes 0.94, 0.898 and
            // so on, and after seven frames it is about 0.8165, within 0.02 of 0.8, so the target
            // flips to 1.
            Self_SocalCoin_x = Mathf.Lerp(Self_SocalCoin_x, SocalCoin_Target, SpeedSocalCoin);
            float TempNumSocal= Mathf.Abs(Self_SocalCoin_x - SocalCoin_Target);
            Debug.Log(TempNumSocal);
            Debug.Log(TempNumSocal);
            if(TempNumSocal< 0.02f)
            {
                SocalCoin_Target = 1;
                SpeedSocalCoin = 0.5f;
            }
            
            transform.localScale = Vector3.one* Self_SocalCoin_x;
            if(Self_SocalCoin_x<=0)
            {
                gameObject.SetActive(false);
                break;
            }
            yield return null;
        }
    }
}
