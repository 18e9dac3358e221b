/*
 * Each frame, calls Update on the Lua module named by luaName, which defaults to PKCtrl.
 */
using UnityEngine;
using SimpleFramework.Manager;

namespace SimpleFramework.Manager
{
    public class PKCtrl : MonoBehaviour
    {
        public string luaName = "PKCtrl";

        void Start()
        {
        
        }

        void Update()
        {
            Util.CallMethod(luaName, "Update");
        }



    }
}
