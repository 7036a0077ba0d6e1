// Stands in for Unity's Standard Assets (Vehicles/Car, as the project changed it: the car's user,
// vehicle and whether the user drives it). While IsControl, each fixed step the Vertical axis
// pushes the car's Rigidbody forward (m_Torque) and the Horizontal axis turns it (m_Steer degrees a
// second); the wheels' grip keeps its motion along its heading.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarUserControl : MonoBehaviour
    {
        public int UserId;
        public int VehicleId;
        public bool IsControl;

        public float m_Torque = 10f;
        public float m_Steer = 36f;

        private Rigidbody m_Rigidbody;

        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            if (!IsControl || m_Rigidbody == null)
            {
                return;
            }
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            transform.Rotate(0f, h * m_Steer * Time.deltaTime, 0f, Space.Self);
            Vector3 velocity = m_Rigidbody.velocity;
            float forward = Vector3.Dot(new Vector3(velocity.x, 0f, velocity.z), transform.forward);
            m_Rigidbody.velocity = transform.forward * forward + Vector3.up * velocity.y;
            m_Rigidbody.AddForce(transform.forward * v * m_Torque);
        }
    }
}
