/*
 * Teleports the player to this object's first child when the player enters the trigger, and looks
 * up the music switcher at start if none is assigned.
 */
using UnityEngine;

public class portalTrigger : MonoBehaviour {
    float portalPointX;
    float portalPointY;
    Vector3 collisionPoint;
    public bool IsNeedInvoke;//是否需要重载Awake
    private GameObject audioObj_Change_Portal;
    public MusicChangePlay musicChange_Portal;
    void Start()
    {
        if(musicChange_Portal==null)
        {
            // Needs an object tagged MusicControl with a child named 1ChangeMuc; otherwise this
            // throws.
            musicChange_Portal = GameObject.FindGameObjectWithTag("MusicControl").transform.Find("1ChangeMuc").GetComponent<MusicChangePlay>();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            Debug.Log("player+sssssssssssssssssssssssssssssss");
            portalPointX = transform.GetChild(0).transform.position.x;
            portalPointY = transform.GetChild(0).transform.position.y;
            collisionPoint = collision.transform.position;
            // Zeroing the velocity stops the player carrying momentum out of the exit; the
            // player's z is kept.
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.transform.position = new Vector3(portalPointX, portalPointY, collisionPoint.z);
        }
    }
}
