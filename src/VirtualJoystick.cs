/*
 * On-screen joystick that writes a direction to SimInput axes. OnPress calls Hold and captures the
 * touch. While pressed, Update turns the touch position into a direction of length at most 1,
 * moves and turns the knob, and sets axisX and axisY. Release also runs on Start and OnDisable; it
 * zeroes the direction and the axes so they do not stay stuck.
 */
using UnityEngine;
using System;

public class VirtualJoystick : MonoBehaviour
{
    public Camera _camera;
    public GameObject knob;
    public float knobMoveScale = 1;
    public bool alwaysShowKnob;
    public Sprite PressSprite;
    public Sprite ReleaseSprite;

    public string axisX = "Horizontal";
    public string axisY = "Vertical";

    private bool _isPressing;
    public bool IsPressing
    {
        get { return _isPressing; }
    }

    private Vector3 _holdPosition;
    private Vector3 _dir;
    public Vector3 Dir
    {
        get { return _dir; }
    }

    public bool lockX;
    public bool lockY;

    public float deadX;
    public float deadY;

    /// <summary>
    /// The knob's starting z rotation, added to the direction angle so the art's own orientation is
    /// kept.
    /// </summary>
    private float _knobInitAngle;

    private UICamera.MouseOrTouch _touch;

    void Start()
    {
        _knobInitAngle = knob.transform.localRotation.eulerAngles.z;
        Release();
    }
    void OnDisable()
    {
        Release();
    }



    void Update()
    {
        if (!_isPressing)
        {
            return;
        }

        if (_touch != null)
        {
            // With no touch captured, Update uses the position last given to SetHoldPosition.
            _holdPosition = _touch.pos;
        }

        Vector3 holdingPointInWorld = _camera.ScreenToWorldPoint(_holdPosition);
        // Offset from the joystick centre in world units, scaled by 4: an offset of (0.3, 0.1)
        // gives (1.2, 0.4).
        _dir = (holdingPointInWorld - transform.position) * 4;
        _dir.z = 0;
        // Dead zones are compared with the scaled value, and a locked axis always reads 0.
        if (lockX || Mathf.Abs(_dir.x) < deadX)
        {
            _dir.x = 0;
        }
        if (lockY || Mathf.Abs(_dir.y) < deadY)
        {
            _dir.y = 0;
        }

        // Longer vectors are shortened to length 1, so (1.2, 0.4) becomes about (0.95, 0.32);
        // shorter vectors keep their size for a partial tilt.
        if (_dir.magnitude > 1)
        {
            _dir.Normalize();
        }

        knob.transform.localPosition = _dir * knobMoveScale;
        // A zero direction gives Atan2(0, 0) = 0, so the knob returns to its starting angle.
        float knobAngle = (Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg) + _knobInitAngle;
        knob.transform.localRotation = Quaternion.AngleAxis(knobAngle, Vector3.forward);

        SimInput.SetAxis(axisX, _dir.x);
        SimInput.SetAxis(axisY, _dir.y);
    }


    public void SetHoldPosition(Vector3 value)
    {
        _holdPosition = value;
    }

    public void Hold()
    {
        _isPressing = true;
        GetComponent<UI2DSprite>().nextSprite = PressSprite;//替换精灵
        if (!alwaysShowKnob)
        {
            knob.SetActive(true);
        }
    }

    public void Release()
    {
        _isPressing = false;
        GetComponent<UI2DSprite>().nextSprite = ReleaseSprite;
        if (!alwaysShowKnob)
        {
            knob.SetActive(false);
        }
        else
        {
            // When the knob stays visible, it is recentred instead of hidden.
            knob.transform.localPosition = Vector3.zero;
        }
        _dir = Vector3.zero;
        SimInput.SetAxis(axisX, 0);
        SimInput.SetAxis(axisY, 0);
    }

    //非UGUI版本的 按键监听回调
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            Hold();
            // The touch is stored after Hold so that Update follows this touch's position.
            _touch = UICamera.currentTouch;
        }
        else
        {
            Release();
            _touch = null;
        }
    }
}
