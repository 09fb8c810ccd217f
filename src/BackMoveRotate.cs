/*
 * Drifts a set of background objects in world space at 0.7 units per second. Each object moves
 * along one of four axis directions and makes a quarter turn after a random time. BackEffect,
 * started from Start, runs once per frame: it advances each object's timer, picks a new direction
 * code when the timer passes that object's limit, maps the code to a vector, and then moves all
 * objects. MoveSpaceObj is a second loop that turns every object at once about every 14 seconds
 * and wraps them vertically. All the parallel arrays are indexed by object and must be at least as
 * long as Arry_BackSpaceObj.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackMoveRotate : MonoBehaviour
{
	public GameObject[] Arry_BackSpaceObj;
	/// <summary>
	/// Direction code per object, which the switch below turns into a vector; after each turn it
	/// holds a value from 0 to 3.
	/// </summary>
	public int[] RowNumTemp;
	public Vector2[] Arry_SpaceVector2;
	public bool[] setTimeBool;
	public float[] ArryNewTime;
	/// <summary>
	/// Seconds until the object's next turn. The first limit comes from the inspector; later limits
	/// are 8 to 15, because the int Random.Range excludes its upper bound.
	/// </summary>
	public int[] ArryTempTime;
	void Start()
	{
		for (int i = 0; i < Arry_BackSpaceObj.Length; i++)
		{
			setTimeBool[i] = true;
			ArryNewTime[i] = 0;
		}
		StartCoroutine("BackEffect");
	}
	IEnumerator BackEffect()
	{
		while (true)
		{
			for (int i = 0; i < Arry_BackSpaceObj.Length; i++)
			{

				if (setTimeBool[i])
				{
					ArryNewTime[i] += Time.deltaTime;
				}
				//每隔随机时间换一次方向
				if (setTimeBool[i] && ArryNewTime[i] > ArryTempTime[i])
				{
					ArryNewTime[i] = 0;
					setTimeBool[i] = false;
					ArryTempTime[i] = Random.Range(8, 16);
					int NewRandomNum;
					while (true)
					{
						// Only a code one above or below the current one is accepted, so in
						// BackEffect's mapping every turn is a quarter turn: from 1 (left) the
						// result is 0 (up) or 2 (down), from 0 it can only be 1, and from 3 it can
						// only be 2.
						NewRandomNum = Random.Range(0, 4);
						//移动轨迹就根据数字选择方向
						if (NewRandomNum != RowNumTemp[i] && (NewRandomNum == RowNumTemp[i] + 1 || NewRandomNum == RowNumTemp[i] - 1))
						{
							break;
						}
					}
					RowNumTemp[i] = NewRandomNum;
					setTimeBool[i] = true;
				}
				switch (RowNumTemp[i])
				{
					case 0:
						Arry_SpaceVector2[i] = Vector2.up;
						break;
					case 1:
						Arry_SpaceVector2[i] = Vector2.left;

						break;
					case 2:
						Arry_SpaceVector2[i] = Vector2.down;
						break;
					case 3:
						Arry_SpaceVector2[i] = Vector2.right;
						break;
				}

			}
			for (int i = 0; i < Arry_BackSpaceObj.Length; i++)
			{
				//物体移动
				Arry_BackSpaceObj[i].transform.Translate(Arry_SpaceVector2[i] * Time.deltaTime * 0.7f, Space.World);





			}
			yield return null;
		}
	}
	IEnumerator MoveSpaceObj()
	{

		bool MoveSpaceObj = true;
		float TimeSpaceMove = 14;
		while (true)
		{
			//计时
			if (MoveSpaceObj)
			{

				TimeSpaceMove += Time.deltaTime;
			}

			// TimeSpaceMove starts at 14, so the first frame already passes this test and turns
			// every object; after that, turns come about every 14 seconds.
			if (TimeSpaceMove > 14 && MoveSpaceObj == true)
			{
				MoveSpaceObj = false;
				TimeSpaceMove = 0;
				for (int i = 0; i < Arry_BackSpaceObj.Length; i++)
				{
					int NewRandomNum;
					while (true)
					{

						NewRandomNum = Random.Range(0, 4);
						//移动轨迹就根据数字选择方向
						if (NewRandomNum != RowNumTemp[i] && (NewRandomNum == RowNumTemp[i] + 1 || NewRandomNum == RowNumTemp[i] - 1))
						{
							break;
						}
					}
					RowNumTemp[i] = NewRandomNum;

					Debug.Log("运行");
					// This switch orders the codes differently from BackEffect: here 1 is down and
					// 2 is left, and any code outside 0 to 3 falls through to right.
					switch (RowNumTemp[i])
					{
						case 0:
							Arry_SpaceVector2[i] = Vector2.up;
							break;
						case 1:
							Arry_SpaceVector2[i] = Vector2.down;
							break;
						case 2:
							Arry_SpaceVector2[i] = Vector2.left;
							break;
						default:
						case 3:
							Arry_SpaceVector2[i] = Vector2.right;
							break;
					}




				}
				yield return null;
				MoveSpaceObj = true;

			}
			for (int i = 0; i < Arry_BackSpaceObj.Length; i++)
			{
				// Vertical wrap: above world y 12 the object jumps to local y -8, and below -10 it
				// jumps to local y 13. The two-argument Vector3 sets local z to 0.
				if (Arry_BackSpaceObj[i].transform.position.y > 12)
				{
					Arry_BackSpaceObj[i].transform.localPosition = new Vector3(Arry_BackSpaceObj[i].transform.localPosition.x, -8);

				}
				else if (Arry_BackSpaceObj[i].transform.position.y < -10)
				{
					Arry_BackSpaceObj[i].transform.localPosition = new Vector3(Arry_BackSpaceObj[i].transform.localPosition.x, 13);

				}
				Arry_BackSpaceObj[i].transform.Translate(Arry_SpaceVector2[i] * Time.deltaTime * 0.7f, Space.World);





			}
			yield return null;
		}



	}



}
