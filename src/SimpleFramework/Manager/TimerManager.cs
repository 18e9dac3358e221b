/*
 * Ticks the registered timers on one shared interval driven by Update. StartTimer sets the
 * interval and resets the clock, and each whole interval that has passed calls TimerUpdate on
 * every live timer's target. Removal is deferred: RemoveTimerEvent only marks a timer, and marked
 * timers leave the list after each tick, so a timer may remove itself inside TimerUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SimpleFramework.Manager {
    public interface ITimerBehaviour {
        void TimerUpdate();
    }

    /// <summary>
    /// Once started, calls TimerUpdate on the target of each timer that is neither stopped nor
    /// deleted every interval seconds, and drops the deleted ones.
    /// </summary>
    public class TimerManager : MonoBehaviour {
        List<TimerInfo> timers = new List<TimerInfo>();
        float interval = 0;
        float elapsed = 0;
        bool running = false;

        public void StartTimer(float value) {
            interval = value;
            elapsed = 0;
            running = true;
        }

        public void StopTimer() {
            running = false;
        }

        public void AddTimerEvent(TimerInfo info) {
            // A timer is listed at most once.
            if (!timers.Contains(info)) timers.Add(info);
        }

        public void RemoveTimerEvent(TimerInfo info) {
            if (info != null) info.delete = true;
        }

        void Update() {
            if (!running) return;
            elapsed += Time.deltaTime;
            // With interval 0.1, a 0.25 s frame runs two ticks and carries 0.05 forward. Checking
            // running lets StopTimer inside a TimerUpdate end the catch-up.
            while (running && elapsed >= interval) {
                elapsed -= interval;
                // Looping over a copy lets TimerUpdate add timers, which first tick on the next
                // pass.
                foreach (TimerInfo info in timers.ToArray()) {
                    if (info.stop || info.delete) continue;
                    ITimerBehaviour target = info.target as ITimerBehaviour;
                    // A target that is not an ITimerBehaviour gets no call, but its tick still
                    // counts.
                    if (target != null) target.TimerUpdate();
                    info.tick++;
                }
                timers.RemoveAll(info => info.delete);
            }
        }
    }
}
