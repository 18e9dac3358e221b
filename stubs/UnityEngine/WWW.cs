// Stand-in for the game engine (UnityEngine): WWW and WWWForm doing real HTTP GET and POST on a
// background thread, and reading file:// URLs and plain paths.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine {
    public class WWWForm {
        readonly StringBuilder body = new StringBuilder();
        public void AddField(string fieldName, string value) {
            if (body.Length > 0) body.Append('&');
            body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
    }

    public class WWW : IDisposable {
        volatile bool done;
        byte[] result;
        public string url { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form) {
            this.url = url;
            new Thread(() => Fetch(form)) { IsBackground = true }.Start();
        }

        void Fetch(WWWForm form) {
            try {
                if (url.StartsWith("http://") || url.StartsWith("https://")) {
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                    req.Timeout = 10000;
                    if (form != null) {
                        req.Method = "POST";
                        req.ContentType = "application/x-www-form-urlencoded";
                        byte[] data = form.data;
                        using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
                    }
                    using (WebResponse resp = req.GetResponse())
                    using (Stream s = resp.GetResponseStream()) {
                        MemoryStream ms = new MemoryStream();
                        s.CopyTo(ms);
                        result = ms.ToArray();
                    }
                } else {
                    result = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
                }
            } catch (WebException e) {
                HttpWebResponse r = e.Response as HttpWebResponse;
                error = r != null ? (int)r.StatusCode + " " + r.StatusDescription : e.Message;
            } catch (Exception e) {
                error = e.Message;
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        public byte[] bytes { get { return result ?? new byte[0]; } }
        public string text { get { return result == null ? "" : Encoding.UTF8.GetString(result); } }
        public Texture2D texture {
            get { Texture2D t = new Texture2D(1, 1); t.LoadImage(bytes); return t; }
        }
        public AudioClip GetAudioClip(bool threeD, bool stream) {
            return result == null ? null : new AudioClip { bytes = result, name = Path.GetFileNameWithoutExtension(url) };
        }
        /// <summary>
        /// Dispose does nothing here, and the background fetch keeps running. Unity's Dispose
        /// aborts the download.
        /// </summary>
        public void Dispose() { }
    }
}
