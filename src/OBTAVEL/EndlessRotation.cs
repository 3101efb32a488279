/*
 * Turns the object every frame by a fixed Euler step, in degrees per frame around local axes, so
 * the speed follows the frame rate.
 */
using UnityEngine;

namespace OBTAVEL
{
    [AddComponentMenu("Miscellaneous/Endless Rotation")]
    [DisallowMultipleComponent]
    public class EndlessRotation : MonoBehaviour
    {
        [SerializeField]
        private Vector3 current_speed = Vector3.forward;
        private Quaternion rotate_per_frame;

        protected void Awake()
        {
            speed = current_speed;
        }

        protected void Update()
        {
            transform.localRotation *= rotate_per_frame;
        }

        public Vector3 speed
        {
            get
            {
                return current_speed;
            }
            set
            {
                current_speed = value;
                // Caches the quaternion so Update only multiplies. The default Vector3.forward
                // turns 1 degree per frame around local z.
                rotate_per_frame = Quaternion.Euler(current_speed);
            }
        }
    }
}
