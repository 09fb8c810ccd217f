/*
 * Every 2 seconds, switches a road and its children between a usable and a destroyed state. All
 * child sprites take either the first sprite's colour from Awake or color_Destroy, and the
 * colliders follow. Switching to the destroyed colour turns every child BoxCollider2D off.
 * Switching back turns on only the colliders of TriggerChildSetActiveTrue children when any exist,
 * otherwise all of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyRodeAll : MonoBehaviour
{
	BoxCollider2D[] box_Array;
	BoxCollider2D[] box_ArrayTrigger;

	public TriggerChildSetActiveTrue[] trigger_Array;

	public SpriteRenderer[] sprite_Array;

	public Color color_Destroy;
	public Color color_RodeColor;
	Color color_Temp;
	public bool changeBox_TempBool;
	private void Awake()
	{
		trigger_Array = gameObject.GetComponentsInChildren<TriggerChildSetActiveTrue>();


		box_Array = gameObject.GetComponentsInChildren<BoxCollider2D>();
		//如果存在触发列表
		if (trigger_Array.Length != 0)
		{
			box_ArrayTrigger = new BoxCollider2D[trigger_Array.Length];
			for (int i = 0; i < trigger_Array.Length; i++)
			{
				box_ArrayTrigger[i] = trigger_Array[i].GetComponent<BoxCollider2D>();
			}
		}



		sprite_Array = gameObject.GetComponentsInChildren<SpriteRenderer>();
		// Needs at least one SpriteRenderer; the first one's colour becomes the usable colour.
		color_RodeColor = sprite_Array[0].color;
	}

	void OnEnable()
	{
		StartCoroutine("ChangeColor");
	}

	IEnumerator ChangeColor()
	{
		// The timer is local, so each enable restarts the 2-second wait, while changeBox_TempBool
		// keeps its last value.
		float changeColorTime = 0;
		while (true)
		{
			changeColorTime += Time.deltaTime;
			if (changeColorTime > 2)
			{
				// Starting from false, the first switch at 2 seconds gives the usable colour with
				// colliders on, and the next, at 4 seconds, gives the destroyed colour with all
				// colliders off.
				if (changeBox_TempBool == false)
				{
					color_Temp = color_RodeColor;
					changeBox_TempBool = true;

				}
				else
				{
					color_Temp = color_Destroy;
					changeBox_TempBool = false;

				}
				ChnageColor_Rode(color_Temp);
				ChangeCollider(changeBox_TempBool);
				changeColorTime = 0;
			}

			yield return null;
		}

	}

	void ChnageColor_Rode(Color TempColor)
	{
		for (int i = 0; i < sprite_Array.Length; i++)
		{
			sprite_Array[i].color = TempColor;
		}
	}

	void ChangeCollider(bool Tempbool)
	{
		if (Tempbool == false)
		{
			for (int i = 0; i < box_Array.Length; i++)
			{
				box_Array[i].enabled = Tempbool;
			}
		}
		else
		{
			if (trigger_Array.Length != 0)
			{
				Debug.Log("SSSSSS");
				for (int i = 0; i < box_ArrayTrigger.Length; i++)
				{
					box_ArrayTrigger[i].enabled = Tempbool;
				}
			}
			else
			{
				for (int i = 0; i < box_Array.Length; i++)
				{
					box_Array[i].enabled = Tempbool;
				}
			}
		}
	}
}
