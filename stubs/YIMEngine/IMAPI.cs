// Stand-in for the chat service and its SDK (YIMEngine): a small working replacement inside the
// process. Users log in and out, rooms keep their members, text and voice messages are delivered to
// the logged-in recipients, voice files it holds can be downloaded, and a keyword filter masks the
// words of its list (empty by default). No microphone: a voice message is an empty audio file.
// Callbacks arrive after the call has returned, on the main thread, through the player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace YIMEngine {
    public enum ErrorCode { Success = 0, NotInit = 1, NotLogin = 2, ParamInvalid = 3, AlreadyLogin = 4, NotJoinRoom = 5, FileNotExist = 6, PTTIsNotRecording = 7 }
    public enum ServerZone { China = 0, Singapore = 1 }
    public enum ChatType { Unknow = 0, PrivateChat = 1, RoomChat = 2 }
    public enum MessageBodyType { Unknow = 0, TXT = 1, CustomMesssage = 2, Voice = 5 }
    public enum AccusationDealResult { Ignore = 0, Illegal = 1 }
    public enum LanguageCode { LANG_AUTO = 0, LANG_ZH = 1 }
    public enum AudioDeviceStatus { Available = 0, NoAuthority = 1 }
    public enum UserStatus { Online = 0, Offline = 1 }
    public enum DistrictLevel { DISTRICT_UNKNOW = 0, DISTRICT_COUNTRY = 1 }

    public class MessageInfoBase {
        public ulong RequestID;
        public MessageBodyType MessageType;
        public ChatType ChatType;
        public string SenderID;
        public string RecvID;
    }
    public class TextMessage : MessageInfoBase { public string Content; }
    public class VoiceMessage : MessageInfoBase {
        public string Text;
        public string Param;
        public int Duration;
    }
    public class HistoryMsg { }
    public class GeographyLocation { }
    public class RelativeLocation {
        public string UserID;
        public uint Distance;
    }
    public class IMUserInfo {
        public string NickName, ServerAreaID, ServerArea, LocationID, Location, Extra;
        public int Level, VipLevel;
        public string ToJsonString() { return LitJson.JsonMapper.ToJson(this); }
    }

    public interface LoginListen {
        void OnLogin(ErrorCode errorcode, string strYouMeID);
        void OnLogout();
    }
    public interface MessageListen {
        void OnSendMessageStatus(ulong iRequestID, ErrorCode errorcode);
        void OnStartSendAudioMessage(ulong iRequestID, ErrorCode errorcode, string strText, string strAudioPath, int iDuration);
        void OnSendAudioMessageStatus(ulong iRequestID, ErrorCode errorcode, string strText, string strAudioPath, int iDuration);
        void OnRecvMessage(MessageInfoBase message);
        void OnQueryHistoryMessage(ErrorCode errorcode, string targetID, int remain, List<HistoryMsg> messageList);
        void OnRecvNewMessage(ChatType chatType, string targetID);
        void OnTranslateTextComplete(ErrorCode errorcode, uint requestID, string text, LanguageCode destLangCode);
        void OnStopAudioSpeechStatus(ErrorCode errorcode, ulong iRequestID, string strDownloadURL, int iDuration, int iFileSize, string strLocalPath, string strText);
        void OnAccusationResultNotify(AccusationDealResult result, string userID, uint accusationTime);
    }
    public interface ChatRoomListen {
        void OnJoinRoom(ErrorCode errorcode, string strChatRoomID);
        void OnLeaveRoom(ErrorCode errorcode, string strChatRoomID);
        void OnUserJoinChatRoom(string roomId, string userId);
        void OnUserLeaveChatRoom(string roomId, string userId);
    }
    public interface DownloadListen {
        void OnDownload(ErrorCode errorcode, MessageInfoBase message, string strSavePath);
        void OnDownloadByUrl(ErrorCode errorcode, string strFromUrl, string strSavePath);
    }
    public interface ContactListen {
        void OnGetContact(List<string> contactLists);
        void OnGetUserInfo(ErrorCode code, IMUserInfo userInfo);
        void OnQueryUserStatus(ErrorCode code, string userID, UserStatus status);
    }
    public interface LocationListen {
        void OnUpdateLocation(ErrorCode errorcode, GeographyLocation location);
        void OnGetNearbyObjects(ErrorCode errorcode, List<RelativeLocation> neighbourList, uint startDistance, uint endDistance);
    }
    public interface AudioPlayListen {
        void OnPlayCompletion(ErrorCode errorcode, string path);
        void OnGetMicrophoneStatus(AudioDeviceStatus status);
    }

    /// <summary>One client of the in-process service; Instance() is this app's client.</summary>
    public class IMAPI {
        static IMAPI instance;
        static readonly List<IMAPI> clients = new List<IMAPI>();
        static readonly Dictionary<string, List<string>> rooms = new Dictionary<string, List<string>>();
        static readonly Dictionary<ulong, VoiceMessage> voices = new Dictionary<ulong, VoiceMessage>();
        static ulong nextRequestId = 1;
        /// <summary>The words that GetFilterText masks.</summary>
        public static readonly List<string> FilterWords = new List<string>();

        readonly Queue<Action> callbacks = new Queue<Action>();
        LoginListen loginListen; MessageListen messageListen; ChatRoomListen roomListen; DownloadListen downloadListen;
        ContactListen contactListen; LocationListen locationListen; AudioPlayListen audioListen;
        bool inited, paused;
        string user;
        VoiceMessage recording;

        public static IMAPI Instance() { return instance ?? (instance = new IMAPI()); }

        public void SetLoginListen(LoginListen l) { loginListen = l; }
        public void SetMessageListen(MessageListen l) { messageListen = l; }
        public void SetChatRoomListen(ChatRoomListen l) { roomListen = l; }
        public void SetDownloadListen(DownloadListen l) { downloadListen = l; }
        public void SetContactListen(ContactListen l) { contactListen = l; }
        public void SetLocationListen(LocationListen l) { locationListen = l; }
        public void SetAudioPlayListen(AudioPlayListen l) { audioListen = l; }
        /// <summary>
        /// The zone is ignored here. The SDK uses it to choose which servers to reach.
        /// </summary>
        public void SetServerZone(ServerZone zone) { }

        void Later(Action a) {
            lock (callbacks) callbacks.Enqueue(a);
            if (GameObject.Find("YIMEngine") == null) new GameObject("YIMEngine").AddComponent<Pump>();
        }

        /// <summary>Hands the queued callbacks of every client to their listeners, once a frame.</summary>
        class Pump : MonoBehaviour {
            void Update() {
                foreach (IMAPI c in clients.Concat(new[] { instance }).Where(c => c != null).Distinct().ToArray()) {
                    while (!c.paused) {
                        Action a;
                        lock (c.callbacks) {
                            if (c.callbacks.Count == 0) break;
                            a = c.callbacks.Dequeue();
                        }
                        a();
                    }
                }
            }
        }

        public ErrorCode Init(string appKey, string appSecurity) {
            if (string.IsNullOrEmpty(appKey)) return ErrorCode.ParamInvalid;
            inited = true;
            return ErrorCode.Success;
        }

        public ErrorCode UnInit() {
            Logout();
            inited = false;
            return ErrorCode.Success;
        }

        public ErrorCode Login(string userID, string password, string token) {
            if (!inited) return ErrorCode.NotInit;
            if (string.IsNullOrEmpty(userID)) return ErrorCode.ParamInvalid;
            user = userID;
            if (!clients.Contains(this)) clients.Add(this);
            Later(() => { if (loginListen != null) loginListen.OnLogin(ErrorCode.Success, userID); });
            return ErrorCode.Success;
        }

        public ErrorCode Logout() {
            if (user == null) return ErrorCode.NotLogin;
            foreach (string room in rooms.Keys.ToArray()) LeaveChatRoom(room);
            clients.Remove(this);
            user = null;
            Later(() => { if (loginListen != null) loginListen.OnLogout(); });
            return ErrorCode.Success;
        }

        public ErrorCode JoinChatRoom(string roomID) {
            if (user == null) return ErrorCode.NotLogin;
            if (!rooms.ContainsKey(roomID)) rooms[roomID] = new List<string>();
            if (!rooms[roomID].Contains(user)) rooms[roomID].Add(user);
            string me = user;
            Later(() => { if (roomListen != null) roomListen.OnJoinRoom(ErrorCode.Success, roomID); });
            foreach (IMAPI other in Members(roomID).Where(c => c != this))
                other.Later(() => { if (other.roomListen != null) other.roomListen.OnUserJoinChatRoom(roomID, me); });
            return ErrorCode.Success;
        }

        public ErrorCode LeaveChatRoom(string roomID) {
            if (user == null) return ErrorCode.NotLogin;
            if (!rooms.ContainsKey(roomID) || !rooms[roomID].Remove(user)) return ErrorCode.NotJoinRoom;
            string me = user;
            Later(() => { if (roomListen != null) roomListen.OnLeaveRoom(ErrorCode.Success, roomID); });
            foreach (IMAPI other in Members(roomID))
                other.Later(() => { if (other.roomListen != null) other.roomListen.OnUserLeaveChatRoom(roomID, me); });
            return ErrorCode.Success;
        }

        static IEnumerable<IMAPI> Members(string roomID) {
            List<string> members;
            return rooms.TryGetValue(roomID, out members) ? clients.Where(c => members.Contains(c.user)).ToArray() : new IMAPI[0];
        }

        /// <summary>The user for private chat, or the room's other members for room chat.</summary>
        IEnumerable<IMAPI> Recipients(string recvID, ChatType chatType) {
            return chatType == ChatType.PrivateChat ? clients.Where(c => c.user == recvID).ToArray() : Members(recvID).Where(c => c != this);
        }

        void Deliver(MessageInfoBase message) {
            foreach (IMAPI to in Recipients(message.RecvID, message.ChatType))
                to.Later(() => { if (to.messageListen != null) to.messageListen.OnRecvMessage(message); });
        }

        public ErrorCode SendTextMessage(string recvID, ChatType chatType, string msgContent, out ulong requestID) {
            requestID = 0;
            if (user == null) return ErrorCode.NotLogin;
            if (chatType == ChatType.RoomChat && !Members(recvID).Contains(this)) return ErrorCode.NotJoinRoom;
            ulong id = requestID = nextRequestId++;
            Later(() => { if (messageListen != null) messageListen.OnSendMessageStatus(id, ErrorCode.Success); });
            Deliver(new TextMessage { RequestID = id, MessageType = MessageBodyType.TXT, ChatType = chatType, SenderID = user, RecvID = recvID, Content = msgContent });
            return ErrorCode.Success;
        }

        public ErrorCode SendAudioMessage(string recvID, ChatType chatType, out ulong requestID) {
            requestID = 0;
            if (user == null) return ErrorCode.NotLogin;
            requestID = nextRequestId++;
            recording = new VoiceMessage { RequestID = requestID, MessageType = MessageBodyType.Voice, ChatType = chatType, SenderID = user, RecvID = recvID, Text = string.Empty };
            return ErrorCode.Success;
        }

        /// <summary>Ends the recording and sends it: an empty audio file, held by the service.</summary>
        public ErrorCode StopAudioMessage(string extraParam) {
            if (recording == null) return ErrorCode.PTTIsNotRecording;
            VoiceMessage voice = recording;
            recording = null;
            voice.Param = extraParam;
            voices[voice.RequestID] = voice;
            string path = Path.Combine(Application.persistentDataPath, "yim_" + voice.RequestID + ".wav");
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(path, new byte[0]);
            Later(() => { if (messageListen != null) messageListen.OnSendAudioMessageStatus(voice.RequestID, ErrorCode.Success, voice.Text, path, voice.Duration); });
            Deliver(voice);
            return ErrorCode.Success;
        }

        public ErrorCode CancleAudioMessage() {
            if (recording == null) return ErrorCode.PTTIsNotRecording;
            recording = null;
            return ErrorCode.Success;
        }

        public ErrorCode DownloadAudioFile(ulong requestID, string strSavePath) {
            VoiceMessage voice;
            if (!voices.TryGetValue(requestID, out voice)) return ErrorCode.FileNotExist;
            File.WriteAllBytes(strSavePath, new byte[0]);
            Later(() => { if (downloadListen != null) downloadListen.OnDownload(ErrorCode.Success, voice, strSavePath); });
            return ErrorCode.Success;
        }

        public ErrorCode SetUserInfo(IMUserInfo userInfo) {
            // The info is not stored anywhere here: a logged-in call just returns Success. The SDK
            // sends it to the service.
            return user == null ? ErrorCode.NotLogin : ErrorCode.Success;
        }

        /// <summary>Answers the other logged-in users.</summary>
        public ErrorCode GetNearbyObjects(int count, string serverAreaID, DistrictLevel districtlevel, bool resetStartDistance) {
            if (user == null) return ErrorCode.NotLogin;
            List<RelativeLocation> near = clients.Where(c => c != this).Take(count).Select(c => new RelativeLocation { UserID = c.user }).ToList();
            Later(() => { if (locationListen != null) locationListen.OnGetNearbyObjects(ErrorCode.Success, near, 0, 0); });
            return ErrorCode.Success;
        }

        /// <summary>While paused, callbacks wait until OnResume.</summary>
        public void OnPause() { paused = true; }
        public void OnResume() { paused = false; }

        public static string GetFilterText(string text) {
            if (text == null) return null;
            foreach (string word in FilterWords)
                if (word.Length > 0) text = text.Replace(word, new string('*', word.Length));
            return text;
        }
    }
}
