/*
 * Holds one timer entry: a tick count, stop and delete flags, a target object and a class name; a
 * new entry starts with delete false.
 */
using LuaInterface;
using System;
using System.Timers;
using UnityEngine;


namespace SimpleFramework.Manager {
    public class TimerInfo {
        public long tick;
        public bool stop;
        public bool delete;
        public UnityEngine.Object target;
        public string className;
        public TimerInfo(string className, UnityEngine.Object target) {
            this.className = className;
            this.target = target;
            delete = false;
        }
    }
}
