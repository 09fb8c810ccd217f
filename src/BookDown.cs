/*
 * Animates a book when the player touches it. After a short delay its collider turns off, a child
 * object slides down, and the book tips about its z axis to TargetFinalCount degrees before
 * snapping back. Start records the child's local position and the book's rotation; both the end of
 * BookRotate and OnDisable restore them. Start also finds the sound player by tag when none is
 * assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BookDown : MonoBehaviour
{
	private SpriteRenderer sda;
	private BoxCollider2D bookCollider;
	private Quaternion BookTargetAngle;
	public int TargetFinalCount;

	public int BookRotateSpeed = 2;


	public GameObject bookChildObj;
	Vector2 oldPositionChild;
	Quaternion oldRotationSelf;

	public MusicChangePlay audioObj_Change;
	void Start()
	{
		oldPositionChild = bookChildObj.transform.localPosition;
		oldRotationSelf = this.transform.rotation;
		bookCollider = gameObject.GetComponent<BoxCollider2D>();

		if (audioObj_Change == null)
		{
			audioObj_Change = GameObject.FindGameObjectWithTag("MusicControl").transform.Find("1ChangeMuc").GetComponent<MusicChangePlay>();
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			StartCoroutine("BookRotate");
			// The sound plays only while the shared game-music flag is on.
			if (UiControl.gameMusicIsTrue_UiGame)
			{
				audioObj_Change.ChangeMusicAudio(0);
			}

		}



	}

	IEnumerator BookRotate()
	{
		yield return new WaitForSeconds(0.1f);
		// With the collider off, further player contacts cannot start another BookRotate until it
		// is turned back on at the end.
		bookCollider.enabled = false;
		float tempChildBookY = bookChildObj.transform.localPosition.y;
		float tempChildBookX = bookChildObj.transform.localPosition.x;
		float tempChildBookZ = bookChildObj.transform.localPosition.z;
		int temp_Count = 0;

		bool IsSlerp = true;
		// The first phase eases to one fifth of the target. With TargetFinalCount 90 the int cast
		// gives 18 degrees; the second phase then adds BookRotateSpeed degrees per frame (20, 22
		// and so on) until it reaches 90.
		int halfTargetCount = (int)(TargetFinalCount * 0.2f);
		BookTargetAngle = Quaternion.Euler(0, 0, halfTargetCount);

		while (true)
		{

			// The child moves by a fixed amount per frame, not per second, so the total drop
			// depends on the frame rate.
			tempChildBookY -= BookRotateSpeed * 0.01f;
			bookChildObj.transform.localPosition = new Vector3(tempChildBookX, tempChildBookY, tempChildBookZ);
			//旋转
			if (IsSlerp)
			{
				this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, BookTargetAngle, BookRotateSpeed * Time.deltaTime);
				if (Quaternion.Angle(this.transform.localRotation, BookTargetAngle) < 1)
				{
					this.transform.localRotation = BookTargetAngle;
					temp_Count = halfTargetCount;
					IsSlerp = false;
				}

			}
			else
			{
				temp_Count += BookRotateSpeed;
				BookTargetAngle = Quaternion.Euler(0, 0, temp_Count);
				this.transform.localRotation = BookTargetAngle;
				if (temp_Count >= TargetFinalCount)
				{
					this.transform.localRotation = Quaternion.Euler(0, 0, TargetFinalCount);
					yield return new WaitForSeconds(0.5f);
					this.transform.rotation = oldRotationSelf;
					bookChildObj.transform.localPosition = oldPositionChild;
					bookCollider.enabled = true;
					StopCoroutine("RotateObj");
					break;

				}
			}




			yield return null;
		}




	}


	private void OnDisable()
	{
		transform.rotation = oldRotationSelf;
		bookChildObj.transform.localPosition = oldPositionChild;
		bookCollider.enabled = true;
	}



}
