/*
 * Bobs the object between its starting position and a point 0.07 units lower, moving 0.005 units
 * per frame, so each leg takes 14 frames and the speed follows the frame rate.
 */
using UnityEngine;

namespace SimpleFramework{
    public class PointerCtrl:MonoBehaviour{
        private Vector3 pointerTop;
        private Vector3 pointerBottom;
        private bool top = false;
        private bool bottom = false;

        // Use this for initialization
        void Start () {
            pointerTop = this.gameObject.transform.position;
            pointerBottom = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y -0.07f , this.gameObject.transform.position.z);
            top = true;
        }

        // Update is called once per frame
        void Update () {
            if (top)
            {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, pointerBottom, 0.005f);
                if (this.gameObject.transform.position == pointerBottom)
                {
                    top = false;
                    bottom = true;
                }
            }
            // This block runs in the same frame that top hands over, so the climb back starts
            // without an idle frame.
            if (bottom)
            {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, pointerTop, 0.005f);
                if (this.gameObject.transform.position == pointerTop)
                {
                    top = true;
                    bottom = false;
                }
            }
        }
    }
}
