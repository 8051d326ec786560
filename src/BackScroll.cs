using UnityEngine;

public class BackScroll : MonoBehaviour
{
    public float scrollSpeed = 2f;

    private float resetPositionX = -27f; // リセットする地点
    private float startPositionX = 27f;  // 再配置する地点（右側）

    void Update()
    {
        // 左へスクロール（X軸で移動）
        transform.position += Vector3.left * scrollSpeed * Time.deltaTime;

        // 指定X座標以下になったら再配置
        if (transform.position.x <= resetPositionX)
        {
            // Snaps straight to startPositionX, so any overshoot past resetPositionX in that frame
            // is dropped rather than carried over.
            transform.position = new Vector3(startPositionX, transform.position.y, transform.position.z);
        }
    }
}
