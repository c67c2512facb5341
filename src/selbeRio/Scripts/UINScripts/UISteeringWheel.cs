/*
 * Turns drags on an on-screen wheel into a steering input. Each drag rotates the wheel by the
 * tangential part of the pointer motion around the wheel's centre. When the wheel is released, it
 * springs back to zero. Every frame, the angle is sent to the IO manager as a steer value between
 * -1 and 1.
 */
using UnityEngine;

public class UISteeringWheel : MonoBehaviour
{
    public UISprite SteeeringWheel;
    public UIWidget ColliderWidget;

    float mAngle = 0;
    float mRotationSpeed = 0;
    public float MaxAngle = 90;
    public float CenterSpeed = 300.0f;
    bool mSteerWheelReleased;
    float mTargetAngle;
    private float mOldRotationSpeed;
    private float mSensitivity = 0.5f;

    void Start()
    {
        // Maps the stored controller sensitivity to a drag multiplier between 0.1 and 0.9; for
        // example, 0.5 gives 0.7 × 0.5 + 0.07 = 0.42.
        mSensitivity = Mathf.Clamp(0.7f * DRAVATROSingletone<PlayerData>.Instance.ControllerSensitivity + 0.07f, 0.1f, 0.9f);
    }

	public void Reset()
	{
		mSteerWheelReleased = true;
		mAngle = 0;
		mTargetAngle = 0;
		UpdateSteeringWheelAngle();

		DRAVATROSingleManager<IOManager>.Instance.SetSteer(-mAngle / MaxAngle);
	}

    void Update()
    {
        if (mSteerWheelReleased)
        {
            mTargetAngle = 0;
			// While released, the wheel returns to centre at 300 degrees per second.
			mAngle = Mathf.MoveTowards(mAngle, mTargetAngle, Time.deltaTime * 300);
			UpdateSteeringWheelAngle();
        }

        // The angle is negated and divided by MaxAngle, so a full turn in either direction gives a
        // steer value of exactly ±1.
        DRAVATROSingleManager<IOManager>.Instance.SetSteer(-mAngle / MaxAngle);
    }

    void UpdateSteeringWheelAngle()
    {
        SteeeringWheel.transform.localRotation = Quaternion.Euler(0, 0, mAngle);
    }

    void OnDrag(Vector2 delta)
    {
        delta *= mSensitivity;
        mSteerWheelReleased = false;
        Vector2 globalMousePosition = UICamera.lastEventPosition;

        globalMousePosition.x = Mathf.Clamp01(globalMousePosition.x / Screen.width);
        globalMousePosition.y = Mathf.Clamp01(globalMousePosition.y / Screen.height);
        // The last pointer position is turned into a viewport fraction and then into the
        // collider's local space, so the angle below is measured around the wheel's centre.
        Vector3 worldPoint = UICamera.currentCamera.ViewportToWorldPoint(globalMousePosition);
        Vector3 mousePosition = ColliderWidget.transform.InverseTransformPoint(worldPoint);
        
        float angle = Mathf.Atan2(mousePosition.y, mousePosition.x);

        // The drag is projected onto the tangent at the pointer's angle, so only circular motion
        // turns the wheel. For example, with the pointer straight right of centre, an upward drag
        // of 2 gives a speed of 100 degrees per second.
        mRotationSpeed = (-Mathf.Sin(angle) * delta.x + Mathf.Cos(angle) * delta.y) * 50;
        mRotationSpeed = Mathf.Clamp(mRotationSpeed, -300, 300);
        mOldRotationSpeed = mRotationSpeed;
        mAngle += mRotationSpeed * Time.deltaTime;
        mAngle = Mathf.Clamp(mAngle, -MaxAngle, MaxAngle);
        UpdateSteeringWheelAngle();
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mSteerWheelReleased = false;
        }
        else
        {
            mSteerWheelReleased = true;
        }
    }
}
