using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// Turns the primary pointer (mouse, or the first touch that the engine reports as the mouse)
    /// into began, moved, pressed and ended calls. The owner calls Update and then LateUpdate once
    /// per frame. Pressed is raised on every frame the pointer is held without having moved.
    /// MaxTouchCount is the largest number of simultaneous touches seen during the current
    /// gesture; it is reset once the gesture has ended.
    /// </summary>
    public class TouchDispatcher
    {
        public delegate void TouchDelegate(Vector3 pos);

        public TouchDelegate BeganDelegate;
        public TouchDelegate MovedDelegate;
        public TouchDelegate EndedDelegate;
        public TouchDelegate PressedDelegate;

        /// <summary>Pixels the pointer may travel before a press counts as a move.</summary>
        public float MoveThreshold = 10.0f;

        public static int MaxTouchCount = 0;

        private bool mIsDown = false;
        private bool mIsMoved = false;
        private bool mEnded = false;
        private Vector3 mBeganPos;
        private Vector3 mLastPos;

        public static Vector3 GetTouchPosition()
        {
            return Input.mousePosition;
        }

        public static int GetMaxTouchCount()
        {
            return MaxTouchCount;
        }

        public void Update()
        {
            bool bDown = Input.GetButton("Fire1") || Input.touchCount > 0;
            Vector3 kPos = GetTouchPosition();

            if (bDown)
            {
                int iCount = Input.touchCount > 0 ? Input.touchCount : 1;
                if (iCount > MaxTouchCount)
                {
                    MaxTouchCount = iCount;
                }
            }

            if (bDown && !mIsDown)
            {
                mIsDown = true;
                mIsMoved = false;
                mBeganPos = kPos;
                mLastPos = kPos;
                if (BeganDelegate != null)
                {
                    BeganDelegate(kPos);
                }
                return;
            }

            if (bDown && mIsDown)
            {
                if (!mIsMoved && (kPos - mBeganPos).magnitude > MoveThreshold)
                {
                    mIsMoved = true;
                }

                if (mIsMoved)
                {
                    if (kPos != mLastPos && MovedDelegate != null)
                    {
                        MovedDelegate(kPos);
                    }
                }
                else if (PressedDelegate != null)
                {
                    PressedDelegate(kPos);
                }

                mLastPos = kPos;
                return;
            }

            if (!bDown && mIsDown)
            {
                mIsDown = false;
                mEnded = true;
                if (EndedDelegate != null)
                {
                    EndedDelegate(kPos);
                }
            }
        }

        /// <summary>
        /// Ends the gesture bookkeeping after the handlers of this frame have seen MaxTouchCount.
        /// </summary>
        public void LateUpdate()
        {
            if (mEnded)
            {
                mEnded = false;
                MaxTouchCount = 0;
            }
        }
    }
}
