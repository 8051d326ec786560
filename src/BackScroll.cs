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
            // The overshoot past resetPositionX is carried over, so the tiles keep their spacing.
            transform.position = new Vector3(transform.position.x + startPositionX - resetPositionX, transform.position.y, transform.position.z);
        }
    }
}
