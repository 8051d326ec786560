/*
 * Reads touches through InputUtility each frame and moves the object up or down while a touch is
 * held, keeping Y between -3 and 3. A touch on the left half of the screen moves it up, and one on
 * the right half moves it down.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed = 15f;
    //上下移動用
    private bool isMoving = false;
    private Vector3 moveDirection = Vector3.zero;

    // 上下の移動範囲制限
    private float minY = -3f;
    private float maxY = 3f;

    void Update()
    {
        // InputUtility.Update must run before PlayerInput so that the touch count is refreshed for
        // this frame.
        InputUtility.Update();
        PlayerInput();
        // 上下移動のみ（X座標は固定）
        if (isMoving)
        {
            Vector3 newPosition = transform.position + moveDirection * moveSpeed * Time.deltaTime;

            // Y座標だけ制限する
            newPosition.y = Mathf.Clamp(newPosition.y, minY, maxY);

            transform.position = newPosition;
        }
    }

    void PlayerInput()
    {
        // マルチタッチ対応
        int touchCount = InputUtility.GetTouchCount();
        if (touchCount == 0)
        {
            isMoving = false;
            moveDirection = Vector3.zero;
        }
        else
        {
            // With several touches, the last one checked sets the direction; for example, a left
            // touch followed by a right touch gives down.
            for (int i = 0; i < touchCount; ++i)
            {
                Vector3 p = InputUtility.GetTouchPosition(i);
                if (p.x < Screen.width / 2)
                {
                    moveDirection = Vector3.up;
                    isMoving = true;
                }
                else if (p.x >= Screen.width / 2)
                {
                    moveDirection = Vector3.down;
                    isMoving = true;
                }
            }
        }
    }
}
