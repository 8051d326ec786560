using System.Linq;
using UnityEngine;

/// <summary>
/// Routes touch queries to mouse emulation in the editor and to real touches on devices.
/// </summary>
public class InputUtility
{
    // -- appropriate objects per the running platform --
    private static readonly TouchGetter touchGetter_;
    // ---------------------------------------------------

    // -- static constructor --
    static InputUtility()
    {
        // switching the alternatives per the running environment
        touchGetter_ = Application.isEditor ? new TouchGetterUsingMouse() as TouchGetter : new TouchGetterUsingTouch();
    }

    // -- definitions of the touch state --
    public enum TouchState
    {
        /// <summary>
        /// Began to Ended follow the order of Unity's TouchPhase, so the cast from phase maps them
        /// directly; None has no TouchPhase counterpart.
        /// </summary>
        Began,
        Moved,
        Stationary,
        Ended,
        None
    }

    // -- interface to abstract States --
    // Gives the state as a value like UnityEngine's TouchPhase, so it can be used anywhere, Windows builds as well.
    private interface TouchGetter
    {
        TouchState GetTouchState(int index);
        Vector3 GetTouchPosition(int index);
        int GetTouchCount();
        void OnUpdateFrame();
    }

    // -- Mouse capture class that performs simulation as a touch --
    // Respond to multiple touches
    private class TouchGetterUsingMouse : TouchGetter
    {
        private int touchCount_;

        public Vector3 GetTouchPosition(int index)
        {
            // Only one pointer exists, so every index that reports a state gets the same mouse
            // position.
            return GetTouchState(index) == TouchState.None ? Vector3.zero : Input.mousePosition;
        }

        public TouchState GetTouchState(int index)
        {
            // Index here means a mouse button, so index 1 reads the right button.
            if (Input.GetMouseButtonDown(index)) return TouchState.Began;
            if (Input.GetMouseButton(index)) return TouchState.Moved;
            if (Input.GetMouseButtonUp(index)) return TouchState.Ended;

            return TouchState.None;
        }

        public int GetTouchCount()
        {
            return touchCount_;
        }

        /// <summary>
        /// Must run once per frame before reads; only button 0 counts, so the count is always 0 or
        /// 1.
        /// </summary>
        public void OnUpdateFrame()
        {
            touchCount_ = 0;
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                ++touchCount_;
            }
        }
    }

    // -- Capture class using UnityEngine.Touch --
    // Respond to multiple touches
    private class TouchGetterUsingTouch : TouchGetter
    {
        /// <summary>
        /// The same buffer is returned on every call; z always stays 0.
        /// </summary>
        private Vector3 touchPosition_ = Vector3.zero;

        public Vector3 GetTouchPosition(int index)
        {
            if (Input.touchCount <= 0) return Vector3.zero;

            // Index is the position in the touch list, as callers pass 0..count-1.
            var touch = Enumerable.Range(0, Input.touchCount)
                            .Select(i => Input.GetTouch(i))
                            .Where((touch, i) => i == index);
            if (!touch.Any()) return Vector3.zero;

            var t0 = touch.First();
            touchPosition_.x = t0.position.x;
            touchPosition_.y = t0.position.y;
            return touchPosition_;
        }

        public TouchState GetTouchState(int index)
        {
            if (Input.touchCount <= 0) return TouchState.None;

            var touch = Enumerable.Range(0, Input.touchCount)
                            .Select(i => Input.GetTouch(i))
                            .Where((touch, i) => i == index);
            if (!touch.Any()) return TouchState.None;

            // Canceled falls outside Began to Ended and has no named TouchState value.
            return (TouchState)touch.First().phase;
        }

        public int GetTouchCount()
        {
            return Input.touchCount;
        }

        public void OnUpdateFrame()
        {
        }
    }

    public static TouchState GetTouchState(int index)
    {
        return touchGetter_.GetTouchState(index);
    }

    public static Vector3 GetTouchPosition(int index)
    {
        return touchGetter_.GetTouchPosition(index);
    }

    public static int GetTouchCount()
    {
        return touchGetter_.GetTouchCount();
    }

    public static void Update()
    {
        touchGetter_.OnUpdateFrame();
    }
}
