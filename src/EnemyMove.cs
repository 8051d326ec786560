/*
 * Moves the object left each frame and removes it once it reaches x = -15; floaters also bob up
 * and down around their starting height.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    public float speed = 5f;              // 横方向の移動速度
    public bool isfloater;                //もちふわが反応する
    private float verticalSpeed = 1f;     // 振動の速さ
    private float verticalRange = 2f;     // 振幅（どれくらい上下するか）

    private Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;//もちふわ用
    }

    void Update()
    {
        // 横に移動（左方向へ）
        transform.position += Vector3.left * speed * Time.deltaTime;
        if (transform.position.x <= -15)
        {
            Destroy(gameObject);
        }

        // 縦に振動（Sin波）
        if (isfloater)
        {
            // Time.time is global, so every floater shares one phase; with a range of 2, Y swings
            // between startY - 2 and startY + 2.
            float newY = startPosition.y + Mathf.Sin(Time.time * verticalSpeed) * verticalRange;
            transform.position = new Vector3(transform.position.x, newY, transform.position.z);

        }
    }

}
