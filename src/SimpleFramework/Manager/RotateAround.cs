/*
 * Orbits around obj about the world up axis at speed degrees per second until time runs out.
 */
using UnityEngine;

namespace SimpleFramework.Manager {
    /// <summary>
    /// 在限定时间内绕某个obj旋转
    /// </summary>
    public class RotateAround : MonoBehaviour {
        public GameObject obj;
        /// <summary>
        /// 秒
        /// </summary>
        public float time;

        public float speed;

        void Start() {

        }

        void Update() {
            if (time > 0) {
                transform.RotateAround(obj.transform.position, Vector3.up, speed * Time.deltaTime);
                // The final frame can overshoot by up to one frame's delta.
                time -= Time.deltaTime;
            }
        }
    }
}
