/*
 * Runs a continue countdown each time the object is enabled. The digit falls from 5 to 1, the
 * no-thanks button appears at 3 and fades in, and reaching 0 calls the UI manager's no-thanks
 * handler. OnDisable stops both coroutines, so a re-enable starts over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContinueTimeEffect : MonoBehaviour
{

	public Text text_time_Num;
	public Text text_Nothanks;
	public float time_Count;
	public UiControl ui_Manage_InTime;

	public GameObject noThanks;
	public Color color_NoThanksTemp;


	private void Awake()
	{
		color_NoThanksTemp = Color.black;
	}
	void OnEnable()
	{
		color_NoThanksTemp.a = 0.2f;
		text_Nothanks.color = color_NoThanksTemp;
		StartCoroutine("ContinueTime");
	}


	IEnumerator ContinueTime()
	{
		noThanks.SetActive(false);
		time_Count = 5;
		text_time_Num.text = "5 ";
		while (true)
		{
			// The count runs at 0.8 times real time, so 5 units take 6.25 seconds and the button
			// appears after 2.5 seconds.
			time_Count -= Time.deltaTime * 0.8f;
			if (time_Count <= 0)
			{

				ui_Manage_InTime.UI8Continue_NothanksReal();
				break;
			}
			else if (time_Count <= 1)
			{
				if (text_time_Num.text != "1")
				{
					text_time_Num.text = "1";
				}
			}
			else if (time_Count <= 2)
			{
				if (text_time_Num.text != "2")
				{
					text_time_Num.text = "2";

				}
			}
			else if (time_Count <= 3)
			{
				// The text check lets this branch act only once, so ColorAdd starts only once per
				// countdown.
				if (text_time_Num.text != "3")
				{
					text_time_Num.text = "3";
					noThanks.SetActive(true);

					StartCoroutine("ColorAdd");

				}
			}
			else if (time_Count <= 4)
			{
				if (text_time_Num.text != "4")
				{
					text_time_Num.text = "4";

				}
			}
			else if (time_Count <= 5)
			{
				if (text_time_Num.text != "5")
				{
					text_time_Num.text = "5";
				}
			}
			yield return null;
		}
	}

	IEnumerator ColorAdd()
	{
		while (true)
		{
			color_NoThanksTemp.a += Time.deltaTime * 1;
			text_Nothanks.color = color_NoThanksTemp;
			yield return null;
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}


}
