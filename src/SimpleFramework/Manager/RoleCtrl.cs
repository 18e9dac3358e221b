/*
 * Unity calls OnMouseDown when this object's collider is clicked, and the click is passed on to
 * Util.CallMethod.
 */
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;

namespace SimpleFramework.Manager
{
    public class RoleCtrl : MonoBehaviour
    {

        //Constructor   
        public RoleCtrl()
        {

        }

        public void OnMouseDown()
        {
            // The target name is fixed as "RoleCtrl" rather than held in a field, so every
            // instance sends to the same place.
            Util.CallMethod("RoleCtrl", "OnMouseDown", new object[] { this.gameObject });      
        }
    }
}
