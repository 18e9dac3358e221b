/*
 * Reveals text on the label one token at a time, so that color tags appear whole rather than
 * character by character. StartSpeak resets the state, splits the text into tokens, registers this
 * object with the shared timer manager and starts it. Each TimerUpdate tick then appends one token
 * to the label. PlayFinish runs when the last token is shown, or when StopPlay forces the full
 * text; it unregisters the timer, stops it, and calls the Lua callback once, guarded by isOver.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SimpleFramework;
using SimpleFramework.Manager;
using LuaInterface;

namespace SimpleFramework
{
    /// <summary>  
    /// 打字机效果  
    /// </summary>  
    public class Typewriter : MonoBehaviour, ITimerBehaviour
    {
        /// <summary>  
        /// 打字间隔时间  
        /// </summary>  
        private float timeStamp = 0.05f;

        /// <summary>  
        /// 打字文字  
        /// </summary>  
        private string msgTxt = string.Empty;
        /// <summary>  
        /// 结束回调  
        /// </summary>  
        private LuaFunction finishBack = null;
        /// <summary>  
        /// 是否打字完成  
        /// </summary>  
        private bool isOver = false;
        /// <summary>  
        /// 文字  
        /// </summary>  
        private UILabel wordTxt = null;
        /// <summary>  
        /// 拆分后的文字及标签
        /// </summary>
        private List<string> wordsList;
        /// <summary>  
        /// 拆分后的文字总数  
        /// </summary>  
        private int len = 0;
        /// <summary>
        /// Index of the next token in wordsList to append; it is compared with len to detect the
        /// end.
        /// </summary>
        private int cur = 0;
		private TimerInfo ti = null;


		/// <summary>
		/// Restores the defaults so a new StartSpeak does not inherit the interval, progress or
		/// finished flag of the previous text.
		/// </summary>
		private void ResetData() {
            timeStamp = 0.05f;
            msgTxt = string.Empty;
            // A callback still pending from the previous line is released.
            if (finishBack != null) finishBack.Dispose();
            finishBack = null;
            isOver = false;
            wordTxt = null;
            wordsList = new List<string>();
            len = 0;
            cur = 0;
            ti = null;
        }
        /// <summary>  
        /// 开始打字  
        /// </summary>  
        /// <param name="_wds">要显示的文字</param>  
        /// <param name="_func">结束回调</param>  
        /// <param name="_pt">总时长，大于0时生效</param>  
        public void StartSpeak(string _wds, LuaFunction _func = null, float _pt = 0)
        {
            ResetData();
            this.msgTxt = _wds;
            this.wordTxt = this.gameObject.GetComponent<UILabel>();
            this.wordTxt.text = string.Empty;
            this.finishBack = _func;
            // For empty or whitespace-only text no timer is started, so the callback runs only if
            // StopPlay is called.
            if (!string.IsNullOrEmpty(_wds) && !_wds.Trim().Equals(string.Empty))
            {
                Regex reg1 = new Regex(@"\[[\w]{1,6}\]");   //匹配形如[ff0000]的颜色标签  
                Regex reg2 = new Regex(@"\[\-\]");
                MatchCollection matches1 = reg1.Matches(_wds);
                MatchCollection matches2 = reg2.Matches(_wds);
                bool flg = false;
                // i jumps past a whole matched tag or advances by one character; for example
                // "[ff0000]Hi[-]" becomes the four tokens "[ff0000]", "H", "i" and "[-]", which
                // take four ticks.
                for (int i = 0; i < _wds.Length; )
                {
                    flg = false;
                    for (int j = 0; j < matches1.Count; j++) {
                        if (i == matches1[j].Index) {
                            wordsList.Add(matches1[j].Value);
                            i += matches1[j].Length;
                            flg = true;
                            break;
                        }
                    }
                    // This loop runs even after a tag was consumed above, so a "[-]" directly
                    // following another tag is taken in the same pass.
                    for (int j = 0; j < matches2.Count; j++)
                    {
                        if (i == matches2[j].Index)
                        {
                            wordsList.Add(matches2[j].Value);
                            i += matches2[j].Length;
                            flg = true;
                            break;
                        }
                    }
                    if (!flg)
                    {
                        wordsList.Add(_wds[i].ToString());
                        i++;
                    }
                }
                len = wordsList.Count;
                if (len > 0)
                {
                    ti = new TimerInfo("Typewriter", this);
                    LuaHelper.GetTimerManager().AddTimerEvent(ti);
                    if (_pt > 0) {
                        // A total duration is spread evenly over the tokens; for example 2 seconds
                        // over 40 tokens gives 0.05 seconds per tick.
                        this.timeStamp = (_pt / len);
                    }
                    LuaHelper.GetTimerManager().StartTimer(this.timeStamp);
                }
            }
        }
        public void TimerUpdate()
        {
            this.wordTxt.text = this.wordTxt.text + wordsList[cur];
            cur += 1;
            // The last token has been appended, so the text is complete.
            if (cur >= this.len)
            {
                if (!isOver)
                {
                    PlayFinish();
                }
            }
        }
        public void PlayFinish()
        {
            LuaHelper.GetTimerManager().RemoveTimerEvent(ti);
			LuaHelper.GetTimerManager().StopTimer();
			// The removal and stop above run on every call, but the callback is guarded so it
			// fires at most once.
			if (!this.isOver)
            {
                this.isOver = true;
                if (this.finishBack != null)
                {
                    this.finishBack.Call();
                    // The callback is released right after use so ResetData does not dispose it
                    // again.
                    this.finishBack.Dispose();
                    this.finishBack = null;
                }
            }
        }

        /// <summary>
        /// 强制停止播放
        /// </summary>
        public void StopPlay() {
            if (!isOver) {
                // Shows the whole text at once, tags included, before finishing early.
                wordTxt.text = msgTxt;
                PlayFinish();
            }
        }
    }
}
