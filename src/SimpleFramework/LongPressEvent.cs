/*
 * Reports long presses on a UI object to one Lua callback. OnPress records when the press starts.
 * While the press is held, Update checks each frame whether _longClickDuration has passed and then
 * calls the callback once with true. Releasing after that calls it again with false, while a
 * shorter press calls nothing. LoopItemObject pairs a widget with a data index for looping lists.
 */
namespace SimpleFramework
{
    using System;
    using LuaInterface;
    using UnityEngine;

    public class LongPressEvent : UIEventListener
    {
        private bool isPress;
        private bool isShowTip;
        private LuaFunction callback;
        /// <summary>
        /// Real time since startup, so the measured duration ignores Time.timeScale.
        /// </summary>
        private float _lastPress = -1;
        public float _longClickDuration = 0.5f;

        public LongPressEvent()
        {
        }

        private void Update()
        {
            // isShowTip stops further calls once the long press has fired, until the press is
            // released.
            if (this.isPress && !this.isShowTip)
            {
                this.DoHandlePress(false);
            }
        }

        private void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                this.isPress = true;
                this.DoHandlePress(isPressed);
                return;
            }
            // Released before the duration elapsed: no callback, only the press flag clears.
            if (this.isPress && this.isShowTip)
            {
                this.isShowTip = false;
                this.ExcuteLongPressEvent(isPressed);
            }
            this.isPress = false;
        }

        private void DoHandlePress(bool isFristPressed)
        {
            if (isFristPressed)
            {
                this._lastPress = Time.realtimeSinceStartup;
            }
            else if (Time.realtimeSinceStartup - this._lastPress >= this._longClickDuration)
            {
                this.isShowTip = true;
                this.ExcuteLongPressEvent(true);
            }
        }

        /// <summary>
        /// lua函数
        /// </summary>
        /// <param name="luafunc"></param>
        public void AddLongPressEvent(LuaFunction luafunc)
        {
            // Only one callback is kept; a later call releases and replaces the earlier one.
            if (this.callback != null) this.callback.Dispose();
            this.callback = luafunc;
        }

        private void ExcuteLongPressEvent(bool isPressed)
        {
            if (this.callback != null)
            {
                this.callback.Call(gameObject, isPressed);
            }
        }

        public void OnDestroy()
        {
            // Releases the held Lua function when the component is destroyed.
            if (this.callback != null)
            {
                this.callback.Dispose();
                this.callback = null;
            }
        }
    }

    /// <summary>
    /// 循环滚动需要用到的类，标记循环列表的每一项
    /// </summary>
    [Serializable]
    public class LoopItemObject
    {
        public UIWidget widget;
        public int dataIndex = -1;

        public LoopItemObject()
        {
        }
    }

}
