/*
 * Each public method forwards one event to Util.CallMethod, passing the name held in luaName, a
 * handler name and this GameObject as the only argument. The handlers hold no state of their own,
 * so they can be called in any order and any number of times.
 */
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;

namespace SimpleFramework.Manager
{
    public class ClassRoomCtrl : MonoBehaviour
    {
        /// <summary>
        /// Public, so the Inspector can set it per instance; every handler uses it as the first
        /// argument to Util.CallMethod.
        /// </summary>
        public string luaName = "ClassRoomCtrl";

        private void Start()
        {
            
        }

        public void InTeachOver()
        {
            Util.CallMethod(luaName, "InTeachOver", new object[] { this.gameObject });      
        }

        public void InTwist()
        {
            Util.CallMethod(luaName, "InTwist", new object[] { this.gameObject });
        }

        public void InTwistOver()
        {
            Util.CallMethod(luaName, "InTwistOver", new object[] { this.gameObject });
        }
        

        public void InWake()
        {
            // The handler name passed here is "Wake", not "InWake", unlike the other methods,
            // whose handler names match the method names.
            Util.CallMethod(luaName, "Wake", new object[] { this.gameObject });
        }

        public void InWakeOver()
        {
            Util.CallMethod(luaName, "InWakeOver", new object[] { this.gameObject });
        }

        public void InThinkOver()
        {
            Util.CallMethod(luaName, "InThinkOver", new object[] { this.gameObject }); 
        }

        public void InWriteOver()
        {
            Util.CallMethod(luaName, "InWriteOver", new object[] { this.gameObject }); 
        }

    }
    
}
