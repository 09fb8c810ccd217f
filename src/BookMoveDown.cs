/*
 * Lowers the object to local y bookDown_Point while any collider is inside its trigger, and raises
 * it back to the y it had at Start when one leaves. Each frame closes 20% of the remaining gap,
 * and starting one movement stops the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BookMoveDown : MonoBehaviour
{

	private void Start()
	{
		bookNowY = transform.localPosition.y;
	}

	public float bookDown_Point = 0.4f;

	private float bookNowY = 20 * 50;

	void OnTriggerEnter2D(Collider2D collision)
	{

		StopCoroutine("BookReset");
		StartCoroutine("BookDownStart");
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		// Unity cannot start a coroutine on an inactive object, so exits that happen during
		// deactivation are skipped.
		if (gameObject.activeInHierarchy)
		{
			StopCoroutine("BookDownStart");
			StartCoroutine("BookReset");
		}
	}

	IEnumerator BookDownStart()
	{
		yield return null;
		while (true)
		{
			float newBookY = transform.localPosition.y;
			newBookY = Mathf.Lerp(newBookY, bookDown_Point, 0.2f);
			transform.localPosition = new Vector2(transform.localPosition.x, newBookY);
			if (newBookY - bookDown_Point < 0.02f)
			{
				break;
			}
			yield return null;
		}
	}
	IEnumerator BookReset()
	{

		yield return null;
		while (true)
		{
			float newBookDown = transform.localPosition.y;
			newBookDown = Mathf.Lerp(newBookDown, bookNowY, 0.2f);

			transform.localPosition = new Vector2(transform.localPosition.x, newBookDown);
			if (bookNowY - newBookDown < 0.02f)
			{
				break;
			}
			yield return null;
		}

	}


	void ssk()
	{
	}






}
