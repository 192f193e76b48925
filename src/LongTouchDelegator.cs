using UnityEngine;

/// <summary>
/// Tells EventReceiver when the button it sits on is held down long enough (the tooltip opens)
/// and when it is let go again (the tooltip closes).
/// </summary>
public class LongTouchDelegator : MonoBehaviour
{
    public GameObject EventReceiver;
    public float LongTouchTime = 0.5f;
    public string FunctionNameOn = "OnEventLongTouch_On";
    public string FunctionNameOff = "OnEventLongTouch_Off";

    private bool mIsPressed;
    private bool mIsLongTouched;
    private float mPressedTime;

    void OnPress(bool bPressed)
    {
        if (bPressed)
        {
            mIsPressed = true;
            mIsLongTouched = false;
            mPressedTime = Time.realtimeSinceStartup;
            return;
        }

        mIsPressed = false;
        if (mIsLongTouched)
        {
            mIsLongTouched = false;
            Send(FunctionNameOff);
        }
    }

    void Update()
    {
        if (mIsPressed == false || mIsLongTouched)
            return;
        if (Time.realtimeSinceStartup - mPressedTime < LongTouchTime)
            return;
        mIsLongTouched = true;
        Send(FunctionNameOn);
    }

    private void Send(string szFunction)
    {
        if (EventReceiver != null && string.IsNullOrEmpty(szFunction) == false)
            EventReceiver.SendMessage(szFunction, null, SendMessageOptions.DontRequireReceiver);
    }
}
