using System.Collections.Generic;

namespace SimpleFramework.Manager {
    /// <summary>
    /// Owns the socket client. Events queued by its receive thread are handed, one message each,
    /// to the command registered for DispatchMessage on the next frame.
    /// </summary>
    public class NetworkManager : View {
        public const string DispatchMessage = "DispatchMessage";
        static readonly Queue<KeyValuePair<int, ByteBuffer>> events = new Queue<KeyValuePair<int, ByteBuffer>>();
        SocketClient socket = new SocketClient();

        public static void AddEvent(int id, ByteBuffer data) {
            lock (events) {
                events.Enqueue(new KeyValuePair<int, ByteBuffer>(id, data));
            }
        }

        void Update() {
            while (true) {
                KeyValuePair<int, ByteBuffer> ev;
                lock (events) {
                    if (events.Count == 0) return;
                    ev = events.Dequeue();
                }
                facade.SendMessageCommand(DispatchMessage, ev);
            }
        }

        /// <summary>
        /// Connects to AppConst.SocketAddress and SocketPort.
        /// </summary>
        public void OnInit() {
            socket.SendConnect();
        }

        public void SendMessage(ByteBuffer buffer) {
            socket.SendMessage(buffer);
        }

        public void Unload() {
            socket.OnRemove();
        }

        void OnDestroy() {
            Unload();
        }
    }
}
