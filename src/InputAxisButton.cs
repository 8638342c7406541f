/*
 * Turns an on-screen button into a virtual input. Press and Release write to SimInput under
 * axisName: as a button state in buttonMode, or otherwise as an axis set to value and back to 0.
 * OnPress receives the UI press callbacks, and subclasses override Press and Release to add their
 * own behavior.
 */
using UnityEngine;

public class InputAxisButton : MonoBehaviour
{
    public string axisName;
    public bool buttonMode;
    private bool _isButtonDown;

    /// <summary>
    /// Touch is a struct, so this field holds a copy whose phase changes only when SetTouch is
    /// called again.
    /// </summary>
    private Touch? touch;

    public float value = 1f;

    public void SetTouch(Touch touch)
    {
        this.touch = touch;
    }

    public virtual void OnDisable()
    {

    }

    public virtual void OnEnable()
    {

    }

    public virtual void Update()
    {
        // In button mode, a button that is not down is released every frame, which keeps its
        // SimInput entry false.
        if (buttonMode && !_isButtonDown)
        {
            Release();
        }

        if (touch != null)
        {
            if (touch.Value.phase == TouchPhase.Ended)
            {
                touch = null;
                Release();
            }
        }
    }

    public virtual void Press()
    {
        _isButtonDown = true;
        if (buttonMode)
        {
            SimInput.SetButton(axisName, true);
        }
        else
        {
            SimInput.SetAxis(axisName, value);
        }
    }

    public virtual void Release()
    {
        _isButtonDown = false;
        if (buttonMode)
        {
            SimInput.SetButton(axisName, false);
        }
        else
        {
            SimInput.SetAxis(axisName, 0);
        }
    }

    //非UGUI版本点击事件回调
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            Press();
        }
        else
        {
            Release();
        }
    }
}
