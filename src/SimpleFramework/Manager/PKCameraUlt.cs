/*
 * Plays a one-time camera move in stages. isStart slides to one fixed local point, bool0 slides to
 * a second, bool1 orbits obj about the world up axis, and bool2 returns to the world position
 * recorded in Start, after which every flag is false. The stages are checked in order within
 * Update, so a finishing stage hands over to the next in the same frame.
 */
using UnityEngine;
using SimpleFramework.Manager;

namespace SimpleFramework.Manager
{
    public class PKCameraUlt : MonoBehaviour
    {
        public GameObject obj;
        public bool isStart = true;
        Vector3 cameraPos;                          //摄像机企图位置
        public bool bool0;
        public bool bool1;
        public bool bool2;
        float turned;                               //环绕已转过的角度

        // Use this for initialization
        void Start()
        {
            cameraPos = transform.position;
        }

        // Update is called once per frame
        void Update()
        {
            float deltaTime = Time.deltaTime;
            if (isStart)
            {
                // Moves at 7 units per second, and MoveTowards stops exactly on the target, so
                // this equality check ends the stage.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(-148.5f, 11.5f, 77.5f), deltaTime * 7f);
                if (transform.localPosition == new Vector3(-148.5f, 11.5f, 77.5f))
                {
                    isStart = false;
                    bool0 = true;
                }
            }
            Vector3 pos = new Vector3(-144f, 14f, 74f);
            if (bool0)
            {
               transform.localPosition = Vector3.MoveTowards(transform.localPosition, pos, deltaTime*7f);
                if (transform.localPosition == pos )
                {
                    bool0 = false;
                    bool1 = true;
                }
            }

            if (bool1)
            {

                // Orbits obj at 450 degrees per second for one full turn, which brings the camera
                // back round to pos.
                transform.RotateAround(obj.transform.position, Vector3.up, deltaTime * 450f);
                // At 450 degrees per second one turn takes 0.8 seconds; turned can overshoot 360
                // by one frame's step, about 7.5 degrees at 60 frames per second.
                turned += deltaTime * 450f;
                if (turned >= 360f)
                {
                    turned = 0;
                    bool1 = false;
                    bool2 = true;
                }
            }

            if (bool2)
            {
               transform.position = Vector3.MoveTowards(transform.position, cameraPos, deltaTime * 7f);
                if (transform.position == cameraPos)
                {
                    isStart = false;
                    bool0 = false;
                    bool1 = false;
                    bool2 = false;
                }
            }

        }

    }
}
