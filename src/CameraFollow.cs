/*
 * Keeps the camera at its starting height and depth while easing its x toward the followed
 * transform plus the horizontal offset measured at Start. Start also sets the target frame rate to
 * 60.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // 跟随对象
    public Transform followPoint;

    // 辅助用的变量，有助于更快的编程
    private float followX;
    private float selfX;
    private float cameraY;
    private float cameraZ;
    private float distanceFollowX;
    void Start()
    {
        // 初始化
        this.cameraY = this.transform.position.y;
        this.cameraZ = this.transform.position.z;

        // The offset is fixed once. A camera at x 2 with its target at x 0 stays 2 units ahead.
        this.distanceFollowX = this.transform.position.x - followPoint.position.x;
        this.selfX = this.transform.position.x;

        //设置运行帧率
        Application.targetFrameRate = 60;
    } 
    /// <summary>
    /// Each physics step moves selfX by 10% of the remaining gap. Starting at 0 with a goal of 10,
    /// it goes to 1, then 1.9.
    /// </summary>
    void FixedUpdate()
    {
        // 更新辅助变量
        this.followX = followPoint.position.x;

        // 更新摄像机 X 轴来实现运镜
        this.selfX = Mathf.Lerp(this.selfX, this.followX + distanceFollowX, 0.1f);

        // 跟随对象只在运动有水平轴上的分量，所以我们只在水平移动摄像机，并保持
        // 相对于跟随对象初始的距离，这样可以使我们避免出现跟丢目标的情况
        this.transform.position = new Vector3(selfX, cameraY, cameraZ);
    }

}
