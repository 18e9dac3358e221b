/*
 * The first AddEvent creates the single background thread. AddEvent enqueues under a lock and
 * pulses the waiting worker. Work blocks until an item arrives, downloads outside the lock, and
 * queues the notification with its callback. Update drains that queue every frame, so callbacks
 * run on the main thread. OnDestroy aborts the worker.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class ThreadEvent {
    public string Key;
    public List<object> evParams = new List<object>();
}

public class NotiData {
    public string evName;
    /// <summary>
    /// 参数
    /// </summary>
    public object evParam;
    public NotiData(string name, object param) {
        evName = name; evParam = param;
    }
}

/// <summary>
/// Runs queued events on one worker thread and hands each result back on the main thread.
/// "UpdateDownload" takes a URL and a local file, downloads the one into the other, and answers
/// NotiData("UpdateDownload", file).
/// </summary>
public class ThreadManager : MonoBehaviour {
    readonly Queue<KeyValuePair<ThreadEvent, System.Action<NotiData>>> events = new Queue<KeyValuePair<ThreadEvent, System.Action<NotiData>>>();
    readonly Queue<KeyValuePair<NotiData, System.Action<NotiData>>> done = new Queue<KeyValuePair<NotiData, System.Action<NotiData>>>();
    System.Threading.Thread thread;

    public void AddEvent(ThreadEvent ev, System.Action<NotiData> func) {
        lock (events) {
            events.Enqueue(new KeyValuePair<ThreadEvent, System.Action<NotiData>>(ev, func));
            System.Threading.Monitor.Pulse(events);
        }
        if (thread == null) {
            thread = new System.Threading.Thread(Work) { IsBackground = true };
            thread.Start();
        }
    }

    void Work() {
        while (true) {
            KeyValuePair<ThreadEvent, System.Action<NotiData>> item;
            lock (events) {
                while (events.Count == 0) System.Threading.Monitor.Wait(events);
                item = events.Dequeue();
            }
            // Events with any other key are dequeued and dropped, and their callbacks are never
            // called.
            if (item.Key.Key != "UpdateDownload") continue;
            string url = item.Key.evParams[0].ToString(), file = item.Key.evParams[1].ToString();
            try {
                using (System.Net.WebClient client = new System.Net.WebClient()) client.DownloadFile(url, file);
            } catch (System.Exception e) {
                Debug.LogError("UpdateDownload failed: " + url + " " + e.Message);
            }
            // The notification is queued even when the download failed, so the callback gets the
            // file path either way and must check the file itself.
            lock (done) done.Enqueue(new KeyValuePair<NotiData, System.Action<NotiData>>(new NotiData("UpdateDownload", file), item.Value));
        }
    }

    void Update() {
        while (true) {
            KeyValuePair<NotiData, System.Action<NotiData>> item;
            lock (done) {
                // The lock covers only the dequeue, so the worker can keep adding results while
                // callbacks run.
                if (done.Count == 0) return;
                item = done.Dequeue();
            }
            if (item.Value != null) item.Value(item.Key);
        }
    }

    void OnDestroy() {
        if (thread != null) thread.Abort();
    }
}
