/*
 * Connects the IMAPI chat engine to the Lua ChatCtrl module. Start registers this component for
 * the engine's callbacks and asks Lua to start initialization. InitYouMeSdk then initializes the
 * engine and logs in with AppConst.UserId. Engine callbacks that report to Lua wrap their results
 * in ChatMessageObj entries named after a ChatCtrl function and append them to
 * callBackMessageList. Update drains that list one entry per frame while logined is true. Methods
 * called from Lua send messages, join rooms and download voice files; they return engine codes as
 * ints or queue failures the same way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using YIMEngine;
using System.Runtime.InteropServices;
using IO = System.IO;
using LuaInterface;

namespace SimpleFramework.Manager
{
    public class ChatView : MonoBehaviour, LoginListen, MessageListen, ChatRoomListen, DownloadListen,
        ContactListen, LocationListen, AudioPlayListen
    {
        private bool logined;
        /// <summary>
        /// Entries form a first-in, first-out queue of pending Lua calls: funName names the
        /// ChatCtrl function, and the entry itself is passed as the argument. While logined is
        /// false, entries pile up undelivered.
        /// </summary>
        List<ChatMessageObj> callBackMessageList = new List<ChatMessageObj>();

        private void Start()
        {
            IMAPI.Instance().SetLoginListen(this);
            IMAPI.Instance().SetMessageListen(this);
            IMAPI.Instance().SetChatRoomListen(this);
            IMAPI.Instance().SetDownloadListen(this);
            IMAPI.Instance().SetContactListen(this);
            IMAPI.Instance().SetAudioPlayListen(this);
            IMAPI.Instance().SetLocationListen(this);
            // Listener registration comes first, so this object is already the engine's listener
            // when Lua begins initialization.
            Util.CallMethod("ChatCtrl","InitYouMeSDK");
        }



        /// <summary>
        /// Deletes Util.DataPath + publicAudioDir with all its contents when that directory exists;
        /// this method does not touch myAudioDir.
        /// </summary>
        public void DoHandleChatAudioDir(string publicAudioDir, string myAudioDir)
        {
            if (IO.Directory.Exists(Util.DataPath+publicAudioDir))
            {
                IO.Directory.Delete(Util.DataPath + publicAudioDir, true);
            }
        }

        public void InitYouMeSdk(string key,string secrect)
        {

            // The zone is set ahead of Init; other languages leave the engine's zone as it is.
            if (AppConst.Lang==LanguageType.tw)
            {
                IMAPI.Instance().SetServerZone(ServerZone.Singapore);
            }

            // A failed Init queues PushErrorMessage, which waits in the queue until a login result
            // sets logined. On success, Login starts the login whose result arrives in OnLogin.
            ErrorCode ret = IMAPI.Instance().Init(key, secrect);

            if (ret != ErrorCode.Success)
            {
                SendErrorMsg(ret);
            }
            else
            {
                Login();
            }
        }

        /// <summary>
        /// Delivering one entry per frame keeps the Lua calls on Unity's main loop and in arrival
        /// order; a burst of ten callbacks takes ten frames to deliver.
        /// </summary>
        private void Update()
        {
            if (logined)
            {
                if (callBackMessageList.Count > 0)
                {
                    ChatMessageObj cobj = callBackMessageList[0];
                    callBackMessageList.RemoveAt(0);
                    Util.CallMethod("ChatCtrl", cobj.funName,cobj);
                    // A failed login result clears logined once it has reached Lua.
                    if (cobj.funName == "PushYouMeSDKLoginSuc" && cobj.code != (int) ErrorCode.Success) logined = false;
                }
            }

        }

        //添加每帧回调消息
        private void OnChatMessageAdd(ChatMessageObj cobj)
        {
            callBackMessageList.Add(cobj);
        }

        #region 登陆接口

        public void Login()
        {
            // The same AppConst.UserId text is passed as the first two arguments, with an empty
            // third argument.
            IMAPI.Instance().Login(String.Empty+AppConst.UserId, String.Empty +AppConst.UserId, String.Empty);
        }

        public void Logout()
        {
            IMAPI.Instance().Logout();
        }

        public void OnLogin(ErrorCode errorcode, string strYouMeID)
        {
            // logined is set before queuing so the login result can be delivered even on failure;
            // Update clears it again once a result that is not Success has been delivered.
            logined = true;
            
            ChatMessageObj cobj = new ChatMessageObj("PushYouMeSDKLoginSuc");
            
            cobj.code = (int) errorcode;
            OnChatMessageAdd(cobj);
        }

        /// <summary>
        /// Stops Update from draining; anything queued meanwhile waits for the next OnLogin.
        /// </summary>
        public void OnLogout()
        {
            logined = false;
        }

        #endregion

        #region [聊天相关接口]
        //加入聊天室
        public void JoinChatRoom(string roomId)
        {
            //这里roomId服务器ID+"_"+聊天室ID
            roomId = AppConst.ServerId + "_" + roomId;
            IMAPI.Instance().JoinChatRoom(roomId);
        }

        //退出聊天室
        public void ExitChatRoom(string roomId)
        {
            // Uses the same ServerId prefix as JoinChatRoom, so callers pass the unprefixed id to
            // both. For example, ServerId 3 and "world" become "3_world".
            roomId = AppConst.ServerId + "_" + roomId;
            IMAPI.Instance().LeaveChatRoom(roomId);
        }

        /// <summary>
        /// The callbacks with empty bodies satisfy the listener interfaces that this class
        /// implements.
        /// </summary>
        public void OnJoinRoom(ErrorCode errorcode, string strChatRoomID)
        {
        }

        public void OnLeaveRoom(ErrorCode errorcode, string strChatRoomID)
        {
        }

        public void OnUserJoinChatRoom(string roomId, string userId)
        {
        }

        public void OnUserLeaveChatRoom(string roomId, string userId)
        {
        }

        public void OnAccusationResultNotify(AccusationDealResult result, string userID, uint accusationTime)
        {
        }

        //发送文本消息

        public void SendTextMsg(string recvid, int chattype, string msginfo)
        {
            ulong requestId = 0;
            // chattype 1 means private chat and keeps recvid as given. Any other value means room
            // chat and adds the server prefix, so ServerId 5 with "guild" sends to "5_guild". Only
            // an immediate failure is queued here; OnSendMessageStatus queues the later result
            // keyed by request id.
            recvid = chattype == 1 ? recvid : AppConst.ServerId + "_" + recvid;
            ErrorCode ret = IMAPI.Instance().SendTextMessage(recvid, chattype == 1 ? ChatType.PrivateChat : ChatType.RoomChat, msginfo, out requestId);
            if (ret != ErrorCode.Success)
            {
                SendErrorMsg(ret);
            }
        }

        //发送语音文件

        public void SendAudioMsg(string recvid, int chattype)
        {
            ulong requestId = 0;
            recvid = chattype == 1 ? recvid : AppConst.ServerId + "_" + recvid;
            ErrorCode ret = IMAPI.Instance().SendAudioMessage(recvid, chattype == 1 ? ChatType.PrivateChat : ChatType.RoomChat, out requestId);
            if (ret != ErrorCode.Success)
            {
                SendErrorMsg(ret);
            }
        }


        /// <summary>
        /// Lua receives the ErrorCode cast to int; param is passed to StopAudioMessage as it is.
        /// </summary>
        public int StopAndSendAudioMsg(string param)
        {
            ErrorCode ret = IMAPI.Instance().StopAudioMessage(param);

            return (int) ret;
        }

        public int CancelAudioMsg()
        {
            ErrorCode ret = IMAPI.Instance().CancleAudioMessage();
            return (int) ret;
        }

        public void OnQueryHistoryMessage(ErrorCode errorcode, string targetID, int remain, List<HistoryMsg> messageList)
        {
        }


        public void OnSendMessageStatus(ulong iRequestID, ErrorCode errorcode)
        {
            /***此处通知由SendTextMsg发出的发送文本消息的结果***/

            ChatMessageObj cobj = new ChatMessageObj("SendTextMsgCallBack");
            cobj.msgId = iRequestID.ToString();
            cobj.code = (int) errorcode;
            OnChatMessageAdd(cobj);
        }

        public void OnStartSendAudioMessage(ulong iRequestID, ErrorCode errorcode, string strText,
            string strAudioPath, int iDuration)
        {
            Debug.Log("OnStopSendAudioMessage request:" + iRequestID + "errorcode:" + errorcode);
        }

        public void OnSendAudioMessageStatus(ulong iRequestID, ErrorCode errorcode, string strText,
            string strAudioPath, int iDuration)
        {
            ChatMessageObj cobj = new ChatMessageObj("SendAudioMsgCallBack");
            cobj.msgId = iRequestID.ToString();
            cobj.code = (int)errorcode;
            cobj.txtMsg = strText;
            cobj.savePath = strAudioPath;
            cobj.duration = iDuration;
            OnChatMessageAdd(cobj);
            
        }

        public void OnStopAudioSpeechStatus(ErrorCode errorcode, ulong iRequestID, string strDownloadURL,
            int iDuration, int iFileSize, string strLocalPath, string strText)
        {
        }

        #endregion

        #region [聊天信息相关接口]

        //接收到新消息
        public void OnRecvMessage(MessageInfoBase message)
        {
            // Text messages become PushTextMsg and voice messages become PushAudioMsg; custom
            // messages and other types queue nothing. Only the voice text passes through
            // IMAPI.GetFilterText here, while text content is queued as received.
            if (message.MessageType == MessageBodyType.TXT)
            {
                TextMessage msg = (TextMessage)message;
                ChatMessageObj cobj = new ChatMessageObj("PushTextMsg");
                cobj.msgId = msg.RequestID.ToString();
                cobj.recvId = msg.RecvID;
                cobj.sendId = msg.SenderID;
                cobj.txtMsg = msg.Content;
                cobj.chatType = (int) msg.ChatType;
                OnChatMessageAdd(cobj);

            }
            else if (message.MessageType == MessageBodyType.CustomMesssage)
            {
                //自定义文本消息
            }
            else if (message.MessageType == MessageBodyType.Voice)
            {
                VoiceMessage msg = (VoiceMessage)message;
                
                ChatMessageObj cobj = new ChatMessageObj("PushAudioMsg");
                cobj.msgId = msg.RequestID.ToString();
                cobj.recvId = msg.RecvID;
                cobj.sendId = msg.SenderID;
                cobj.txtMsg = IMAPI.GetFilterText(msg.Text);
                cobj.param = msg.Param;
                cobj.duration = msg.Duration;
                cobj.chatType = (int) msg.ChatType;
                OnChatMessageAdd(cobj);
            }
        }


        //收到新留言通知
        public void OnRecvNewMessage(ChatType chatType, string targetID)
        {
        }

        public void OnTranslateTextComplete(ErrorCode errorcode, uint requestID, string text,
            LanguageCode destLangCode)
        {
        }



        //开始下载语音文件
        public int StartDownloadVoice(string iRequestID,string savePath)
        {
            // fileName holds the directory part of savePath, and it is created when missing; for
            // "a/b/c", "a/b" is created before the download starts.
            string fileName = IO.Path.GetDirectoryName(savePath);
            if (!IO.Directory.Exists(fileName))
            {
                IO.Directory.CreateDirectory(fileName);
            }
            // iRequestID must be the decimal text of a ulong, such as the msgId of a queued entry,
            // or ulong.Parse throws. OnDownload reports the finished download.
            ErrorCode error = IMAPI.Instance().DownloadAudioFile(ulong.Parse(iRequestID), savePath);
            return (int) error;
        }

        public void OnDownload(ErrorCode errorcode, MessageInfoBase message, string strSavePath)
        {
            // A failure reaches Lua as PushErrorMessage without the request id; a success queues
            // PushCanPlayAudioMsg with the request id and the saved path.
            if (errorcode != ErrorCode.Success)
            {
                SendErrorMsg(errorcode);
            }
            else
            {

                ChatMessageObj cobj = new ChatMessageObj("PushCanPlayAudioMsg");
                cobj.msgId = message.RequestID.ToString();
                cobj.savePath = strSavePath;
                OnChatMessageAdd(cobj);
            }
        }

        public void OnDownloadByUrl(ErrorCode errorcode, string strFromUrl, string strSavePath)
        {
        }
        #endregion
        public void OnPlayCompletion(ErrorCode errorcode, string path)
        {
            Debug.Log("play audio done errorcode:"+errorcode);
        }

        public void OnGetMicrophoneStatus(AudioDeviceStatus status)
        {
        }
        /// <summary>
        /// AppConst.ServerId fills all four area and location fields, while level and VIP level are
        /// fixed at 1 and 0.
        /// </summary>
        private void SetIMUserInfo()
        {
            IMUserInfo userInfo = new IMUserInfo();
            userInfo.NickName = AppConst.RoleName;
            userInfo.ServerAreaID =AppConst.ServerId.ToString();
            userInfo.ServerArea = AppConst.ServerId.ToString();
            userInfo.LocationID = AppConst.ServerId.ToString();
            userInfo.Location = AppConst.ServerId.ToString();
            userInfo.Level = 1;
            userInfo.VipLevel = 0;
            userInfo.Extra = string.Empty;
            ErrorCode errorcode=IMAPI.Instance().SetUserInfo(userInfo);
        }

        #region 关系链接口

        public void OnGetContact(List<string> contactLists)
        {
        }

        public void OnGetUserInfo(ErrorCode code, IMUserInfo userInfo)
        {
            Debug.LogError("OnGetUserInfo code:"+code +" userInfo: "+userInfo.ToJsonString());
        }

        public void OnQueryUserStatus(ErrorCode code, string userID, UserStatus status)
        {
            Debug.LogError("OnQueryUserStatus code:"+code +" userID: "+userID +" status:"+status);
        }
        #endregion

        #region 位置坐标接口

        //取得附近人信息
        public void GetMyNearbyUsers(int num)
        {
            // Results arrive in OnGetNearbyObjects, which only logs each user's id and distance.
            ErrorCode ret = IMAPI.Instance().GetNearbyObjects(num, AppConst.ServerId.ToString(), DistrictLevel.DISTRICT_UNKNOW, false);
        }

        public void OnUpdateLocation(ErrorCode errorcode, GeographyLocation location)
        {
        }


        public void OnGetNearbyObjects(ErrorCode errorcode, List<RelativeLocation> neighbourList, uint startDistance, uint endDistance)
        {
            if (neighbourList != null && neighbourList.Count > 0)
            {
                foreach (RelativeLocation item in neighbourList)
                {
                    Util.LogError("UserID====="+item.UserID);
                    Util.LogError("Distance=====" + item.Distance);
                }
            }
        }

        #endregion

        /// <summary>
        /// The engine is paused or resumed with the app, and afterwards Lua's Network module
        /// receives the same pause flag.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                IMAPI.Instance().OnPause();
                //在暂停时执行
            }
            else
            {
                IMAPI.Instance().OnResume();
                //在继续时执行
            }

            Util.CallMethod("Network", "OnApplicationStatus",pause);
        }

        /// <summary>
        /// Errors share the frame queue, so they reach Lua only while logined is true.
        /// </summary>
        private void SendErrorMsg(ErrorCode errorcode)
        {
            ChatMessageObj cobj = new ChatMessageObj("PushErrorMessage");
            cobj.code =(int)errorcode;
            OnChatMessageAdd(cobj);
        }

        public string FilterKeyWord(string msg)
        {
            msg = IMAPI.GetFilterText(msg);
            return msg;
        }

        /// <summary>
        /// Lays out chat text containing emoticon codes on an NGUI label. It hands Lua the
        /// rewritten text plus one Vector3 per emoticon: x and y place the icon, and z holds its
        /// number. The label text is set first so that NGUIText measures with the label's settings
        /// at its default font size.
        /// </summary>
        public void GetChatFaceText(UILabel msgtxt,int rowwidth,string msgInfo, int maxFaceNum, int faceSize,int dir,bool isfilter, LuaFunction cb)
        {
            float x = msgtxt.transform.localPosition.x;
            float y = msgtxt.transform.localPosition.y;
            int spacingXval = msgtxt.spacingX;
            int spacingYval =msgtxt.spacingY;
            int len = msgInfo.Length;
            int fontsize = msgtxt.defaultFontSize;
            msgtxt.text = msgInfo;
            msgtxt.UpdateNGUIText();
            NGUIText.finalSize = fontsize;
   
            List<Vector3> list = new List<Vector3>();

            string temp_s = "      ";
            bool isFace = false;
            string tempFaceIndex = string.Empty;
            string current_sub_str = string.Empty;
            int linenum = 0;
            // current_sub_str holds the text of the current output line and linenum counts line
            // breaks so far; together they fix where each emoticon lands.
            for (int i = 0; i < len; i++)
            {
                Vector2 current_sub_str_contentSize = NGUIText.CalculatePrintedSize(current_sub_str);
                // A line breaks on an existing newline, or when the current line plus one emoticon
                // width would pass rowwidth. A width break inserts a newline at i and steps over
                // it, so msgInfo[i] is still the character being placed.
                if (msgInfo[i] == '\n' || (current_sub_str_contentSize.x + faceSize * 1) > rowwidth)
                {
                    current_sub_str = string.Empty;
                    linenum++;
                    current_sub_str_contentSize = new Vector2(0, 0);
                    if (msgInfo[i] != '\n')
                    {
                        msgInfo = msgInfo.Insert(i, "\n");
                        len = msgInfo.Length;
                        i++;
                    }
                }
                isFace = false;
                tempFaceIndex = string.Empty;
                // A code is '#' plus the next two characters, and i + 2 < len makes sure both
                // exist. The pair counts only if Util.IsNumber accepts it and its value is at most
                // maxFaceNum. For example, with maxFaceNum 40, "#05" is emoticon 5, "#99" stays
                // text, and "#123" reads only "12".
                if (msgInfo[i] == '#' && i + 2 < len)
                {
                    tempFaceIndex = msgInfo.Substring(i + 1, 2);
                    if (Util.IsNumber(tempFaceIndex))
                    {
                        if (int.Parse(tempFaceIndex) <= maxFaceNum)
                        {
                            isFace = true;
                        }
                        
                    }
                }
                //表情
                if (isFace)
                {
                    // The three-character code becomes six spaces that reserve room for the icon;
                    // "hi#05" becomes "hi" plus six spaces, eight characters in all.
                    msgInfo = msgInfo.Remove(i, 3);
                    msgInfo = msgInfo.Insert(i, temp_s);
                    len = msgInfo.Length;
                    Vector3 tempPos;
                    tempPos = new Vector3();
                    // With dir 1, x is measured from the line start; any other dir adds the
                    // label's x and half an icon. y drops one font size plus spacingY per line,
                    // then a further quarter icon.
                    if (dir==1)
                    {
              
                        tempPos.x = current_sub_str_contentSize.x + spacingXval;
                    }
                    else
                    {
                        tempPos.x = x + current_sub_str_contentSize.x + faceSize/2+spacingXval;
                    }
                    
                  
                    tempPos.y = y - linenum * (fontsize + spacingYval) - faceSize/4;
                    tempPos.z = int.Parse(tempFaceIndex);
                    list.Add(tempPos);
                    current_sub_str += temp_s;
                    // Jumps to the last of the six spaces, and the loop's i++ moves past it, so
                    // the spaces are never re-read as a code.
                    i = i + temp_s.Length-1;
                }
                else
                {
                    current_sub_str += msgInfo[i];
                }
            }
            // Filtering, when requested, runs on the rewritten text after all positions have been
            // computed.
            if (isfilter)
            {
                cb.Call(FilterKeyWord(msgInfo),list);
            }
            else
            {
                cb.Call(msgInfo, list);
            }
        }

        //在APP退出时执行释放引擎
        void OnApplicationQuit()
        {
            IMAPI.Instance().UnInit();
        }
    }
}
