/*
 * Arrow keys spin this Rigidbody about its local x axis. Each frame the spin speed is written,
 * scaled and clamped, to the _MotionAmount shader property of motionVectorRenderer.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    private static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once and cached, instead of passing the string on every
        /// SetFloat call.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;

    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    private void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular speed cap so continued key presses keep spinning the wheel faster.
        m_Rigidbody.maxAngularVelocity = 100.0f;
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // ForceMode.Acceleration ignores mass. Up gives a negative x torque and Down a
            // positive one, and Up wins if both are held.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        Vector3 angularVelocity = m_Rigidbody.angularVelocity;
        // An angular velocity x of -40 gives 0.4, which the Clamp below limits to 0.25.
        float rotationSpeed = -angularVelocity.x / 100.0f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(rotationSpeed, -0.25f, 0.25f));
        }
    }
}
