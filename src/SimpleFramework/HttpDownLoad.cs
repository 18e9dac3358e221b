/*
 * Streams one URL to a file on a background thread in 8 KB reads, while another thread polls
 * currentLength against totalLength for progress. Close sets a flag that the copy loop checks
 * before each read; this stops the copy and the callback, and leaves the partly written file. Any
 * exception, such as a bad URL or path, is only logged, and then the callback does not run.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

namespace SimpleFramework {
    /// <summary>
    /// Downloads one file on its own thread; currentLength and totalLength (bytes) can be read
    /// while it runs, and the callback runs when the file is complete.
    /// </summary>
    public class HttpDownLoad {
        public long currentLength = 0;
        public long totalLength = 0;
        Thread thread;
        volatile bool closed = false;

        public void DownLoad(string url, string savePath, string fileName, Action callBack, System.Threading.ThreadPriority priority) {
            // The path is plain concatenation, so savePath needs its trailing separator.
            thread = new Thread(() => Run(url, savePath + fileName, callBack));
            // A background thread does not keep the process alive if the download is unfinished.
            thread.IsBackground = true;
            thread.Priority = priority;
            thread.Start();
        }

        void Run(string url, string file, Action callBack) {
            try {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(file, FileMode.Create)) {
                    // ContentLength is -1 when the server sends no length, so totalLength can stay
                    // -1 while currentLength grows.
                    totalLength = response.ContentLength;
                    byte[] buffer = new byte[8192];
                    int read;
                    while (!closed && (read = input.Read(buffer, 0, buffer.Length)) > 0) {
                        output.Write(buffer, 0, read);
                        currentLength += read;
                    }
                }
                // The callback runs on this worker thread, not Unity's main thread, so it cannot
                // call most Unity APIs directly.
                if (!closed && callBack != null) callBack();
            } catch (Exception e) {
                Debug.LogError("HttpDownLoad failed: " + url + " " + e.Message);
            }
        }

        public void Close() {
            closed = true;
        }
    }
}
