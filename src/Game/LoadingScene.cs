/*
 * Drives a loading screen's label, progress bar and confirm dialog from named framework messages.
 * Awake finds the child widgets and registers the nine names from MessageList. OnMessage turns
 * each message body into a call on one handler; the body is either a number or a comma-separated
 * "type,value" string. Each handler maps its integer type through GetMsgWithType to one of two
 * text variants chosen by AppConst.Lang and fills any {size} or {param} placeholder. It then
 * either writes the text to the label or shows it in the dialog, whose confirm sends a fixed
 * command name back through facade.
 */
using UnityEngine;
using puremvc.interfaces;
using SimpleFramework;
using System.Collections.Generic;
using Toggle = UIToggle;
using Button = UIButton;
using Game;

namespace Game {
    public class LoadingScene : View {
        UILabel msgTxt;
        ConfirmDialog confirmDialog;
        UISlider progressBar;
        UILabel progressRateTxt;
    
        void Awake() {
		    msgTxt = transform.Find("loadingBar/msgBg/msgTxt").GetComponent<UILabel>();
            confirmDialog = transform.Find("ConfirmDialog").gameObject.GetComponent<ConfirmDialog>();
            progressBar = transform.Find("loadingBar/progressBar").GetComponent<UISlider>();
            progressRateTxt=transform.Find("loadingBar/progressBar/val").GetComponent<UILabel>();
            // MessageList builds a fresh list on each read, so this removal, this registration and
            // the removal in OnDestroy all pass the same nine names.
            RemoveMessage(this, MessageList);
		    RegisterMessage(this, MessageList);
        }

        void Start(){
            // botBg is shown only when the language is cn; every other language hides it.
            if(AppConst.Lang==LanguageType.cn){
                transform.Find("loadingBar/botBg").gameObject.SetActive(true);
            }else{
                transform.Find("loadingBar/botBg").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A message is handled only if its name appears both here and as a case in OnMessage, so a
        /// new message needs both.
        /// </summary>
        List<string> MessageList {
            get {
                List<string> list = new List<string>();
                list.Add("UpdateMessage");
                list.Add("UpdateLoadProgress");
                list.Add("NetworkClosed");
                list.Add("NetworkNoWifi");
                list.Add("UpdateAndroidGameVersion");
                list.Add("UpdateGameVerisonByUrl");
                list.Add("downloadapk");
                list.Add("download_external_resouces");
                list.Add("download_small_apk");
                return list;
            }
        }


        /// <summary>
        /// Bodies are read through ToString, so numeric messages accept an int or its text. Text
        /// that is not an integer makes int.Parse throw, and a null body throws before any handler
        /// runs. Names without a case fall through the switch unhandled.
        /// </summary>
        public override void OnMessage(IMessage message) {
            string name = message.Name;
            object body = message.Body;
            switch(name) {
                case "UpdateMessage":
                    UpdateMessage(int.Parse(body.ToString()));
                    break;
                case "UpdateLoadProgress":
                    ShowLoadProgressBar(int.Parse(body.ToString()));
                    break;
                case "NetworkClosed":
                    NetworkPause(body.ToString());
                    break;
                case "NetworkNoWifi":
                    NetworkContinue(body.ToString());
                    break;
                case "UpdateAndroidGameVersion":
                    UpdateGameAndroidPackage(body.ToString());
                    break;
                case "UpdateGameVerisonByUrl":
                    UpdatePackageByUrl(int.Parse(body.ToString()));
                    break;
                case "downloadapk":
                    DownloadApkIng(body.ToString());
                break;
                case "download_external_resouces":
                    DownloadExternalResouces(body.ToString());
                    break;
                case "download_small_apk":
                    DownloadSmallApk(body.ToString());
                    break;
            }
        }

        /// <summary>
        /// A tp with no case in GetMsgWithType clears the label, because it maps to an empty
        /// string.
        /// </summary>
        public void UpdateMessage(int tp){
            msgTxt.text = GetMsgWithType(tp);
        }

        /// <summary>
        /// progress is a percentage: 45 sets the slider to 0.45 and the label to a bold "45%". No
        /// clamping happens in this method.
        /// </summary>
        public void ShowLoadProgressBar(int progress){
            progressBar.value =progress * 0.01f;
            progressRateTxt.text="[b]"+progress.ToString()+"%[-]";
        }
        /// <summary>
        /// param is "type,event": type picks the text and event, from 1 to 4, picks the command
        /// that confirm sends. For example, "10,2" shows type 10's text, and confirm sends
        /// "NetworkPause". Any other event value shows no dialog, and a param without a comma makes
        /// param_array[1] throw.
        /// </summary>
        public void NetworkPause(string param) {
            string[] param_array= param.Split(',');
            string msgtp = GetMsgWithType(int.Parse(param_array[0]));
            int click_event=int.Parse(param_array[1]);
             //eId_1 重新初始化拉取平台pConfig
             //eId_2 重新进入游戏
             //eId_3 重新拉取下载资源链接
            if (click_event==1)
            {
                confirmDialog.show(msgtp, (GameObject go) => {
                    facade.SendMessageCommand("downloadfail_platformconfig");
                });
            } 
            else if(click_event==2)
            {
                confirmDialog.show(msgtp, (GameObject go) => {
                    facade.SendMessageCommand("NetworkPause");
                });
            }
            else if(click_event==3) 
            {
                confirmDialog.show(msgtp,(GameObject go) => {
                    facade.SendMessageCommand("get_server_resurl");
                });
            } 
            else if(click_event==4)
            {
                confirmDialog.show(msgtp, (GameObject go) => {
                    facade.SendMessageCommand("check_build_small_apk");
                });
            }
        }

        /// <summary>
        /// param is "type,size", and the size text replaces {size}. The templates already put M
        /// after the slot, so "17,35" shows 35M inside type 17's text. Types without {size} do not
        /// show the value.
        /// </summary>
        public void NetworkContinue(string param) {
            string[] param_array= param.Split(',');
            string msgtp = GetMsgWithType(int.Parse(param_array[0]));
            string apkSize=param_array[1];
            msgtp=msgtp.Replace("{size}",apkSize);
            confirmDialog.show(msgtp, (GameObject go) => {
                facade.SendMessageCommand("NetworkContinue");
            });
        }

        /// <summary>
        /// Uses the same "type,size" parsing as NetworkContinue; only the command sent on confirm
        /// differs.
        /// </summary>
        public void UpdateGameAndroidPackage(string param) {
            string []param_array = param.Split(',');
            string msgtp = GetMsgWithType(int.Parse(param_array[0]));
            string apkSize=param_array[1];
            msgtp=msgtp.Replace("{size}",apkSize);
            confirmDialog.show(msgtp, (GameObject go) => {
                facade.SendMessageCommand("android_goto_download");
            });
        }

        /// <summary>
        /// The body is a bare type number, so there is no placeholder to fill before the dialog
        /// opens.
        /// </summary>
        public void UpdatePackageByUrl(int tp){
            confirmDialog.show(GetMsgWithType(tp), (GameObject go) => {
                facade.SendMessageCommand("openurl_goto_download");
            });
        }

        /// <summary>
        /// Writes to the label instead of opening a dialog. param is "type,value", and value
        /// replaces {param}, which only types 15 and 23 contain. For example, "15,12.5M" puts 12.5M
        /// into the coloured slot of type 15's text.
        /// </summary>
        public void DownloadApkIng(string param){
            string []param_array =param.Split(',');
            string msgtp=GetMsgWithType(int.Parse(param_array[0]));
            string msginfo=msgtp.Replace("{param}",param_array[1]);
            msgTxt.text = msginfo;
        }

        /// <summary>
        /// Parsing and {size} handling match NetworkContinue; confirm sends
        /// "continue_external_resouces".
        /// </summary>
        public void DownloadExternalResouces(string param) {
            string[] param_array= param.Split(',');
            string msgtp = GetMsgWithType(int.Parse(param_array[0]));
            string fileSize=param_array[1];
            msgtp=msgtp.Replace("{size}",fileSize);
            confirmDialog.show(msgtp, (GameObject go) => {
                facade.SendMessageCommand("continue_external_resouces");
            });
        }


        /// <summary>
        /// Identical to DownloadExternalResouces apart from the command sent on confirm.
        /// </summary>
        public void DownloadSmallApk(string param) {
            
            string[] param_array= param.Split(',');
            string msgtp = GetMsgWithType(int.Parse(param_array[0]));
            string fileSize=param_array[1];
            msgtp=msgtp.Replace("{size}",fileSize);
            confirmDialog.show(msgtp, (GameObject go) => {
                facade.SendMessageCommand("continue_down_small_apk");
            });
        }

        /// <summary>
        /// Each case holds two texts and takes the first only when AppConst.Lang is cn. Types with
        /// no case, such as 0, 9, 12 to 14 or anything above 25, return an empty string, which
        /// blanks the label or opens an empty dialog. Types 15 and 23 hold {param}; 16 to 19, 21,
        /// 22 and 24 hold {size} followed by M; the rest have no placeholder. Bracketed parts such
        /// as [b], [-] and hex colours are NGUI markup, not shown text.
        /// </summary>
        private string GetMsgWithType(int tp) {
            string msg = string.Empty;
            switch(tp) {
                case 1 :
                    msg=AppConst.Lang==LanguageType.cn? "首次启动，正在解压资源...":  "首次啟動，正在解壓資源... ";
                break;
                case 2:
                    msg =AppConst.Lang==LanguageType.cn? "游戏服务器连接中...":"遊戲伺服器連接中..." ;
                    break;
                case 3:
                    msg =AppConst.Lang==LanguageType.cn? "正在检查游戏版本..." : "正在檢查遊戲版本..." ;
                break;
                case 4 :
                    msg =AppConst.Lang==LanguageType.cn? "下载更新资源中...":"下載更新資源中...";
                    break;
                case 5 :
                    msg =AppConst.Lang==LanguageType.cn? "加载游戏场景，精彩马上呈现...": "載入遊戲場景，精彩馬上呈現...";
                break;
                case 6 :
                    msg =AppConst.Lang==LanguageType.cn? "检查游戏扩展资源包...":"檢查遊戲擴展資源包...";
                break;
                case 7 :
                    msg =AppConst.Lang==LanguageType.cn? "正在下载游戏扩展资源包...":"正在下載遊戲擴展資源包...";
                break;
                case 8 :
                    msg =AppConst.Lang==LanguageType.cn? "正在初始化游戏配置...": "正在初始化遊戲配置...";
                    break;
                case 10 :
                    msg =AppConst.Lang==LanguageType.cn? "网络异常,请确认网络通畅后重试!": "網路異常,請確認網路通暢後重試!";
                    break;
                case 11 :
                    msg =AppConst.Lang==LanguageType.cn? "资源服务器连接失败，请稍后再试！":"資原始伺服器連接失敗，請稍後再試！";
                    break;
                case 15 :
                    msg =AppConst.Lang==LanguageType.cn? "正在下载安装包(大小：[d04141]{param}[-])，请耐心等待...":"正在下載安裝包(大小：[d04141]{param}[-])，請耐心等待...";
                    break;
                case 16 :
                    msg =AppConst.Lang==LanguageType.cn? "为了您更好的游戏体验，本次热更新大小为：[b][d04141]{size}M[-][/b]，是否继续下载更新？":"為了您更好的遊戲體驗，本次熱更新大小為：[b][d04141]{size}M[-][/b]，是否繼續下載更新？";
                    break;
                case 17 :
                    msg =AppConst.Lang==LanguageType.cn? "为了您更好的游戏体验，本次热更新大小为：[b][d04141]{size}M[-][/b]。[ff0000]检测到您当前网络非WIFI连接，是否继续下载更新？[-]":"為了您更好的遊戲體驗，本次熱更新大小為：[b][d04141]{size}M[-][/b]。[ff0000]檢測到您當前網路非WIFI連接，是否繼續下載更新？[-]";
                break;
                case 18 :
                    msg =AppConst.Lang==LanguageType.cn? "为了您更好的游戏体验，需重新下载安装更新包（大小：[b][d04141]{size}M[-][/b]），点击确定开始下载！":"為了您更好的遊戲體驗，需重新下載安裝更新包（大小：[b][d04141]{size}M[-][/b]），點擊確定開始下載！ ";
                    break;
                case 19 :
                    msg =AppConst.Lang==LanguageType.cn? "为了您更好的游戏体验，需重新下载安装更新包（大小：[b][d04141]{size}M[-][/b]），[ff0000]检测到您当前网络非WIFI连接，是否继续下载！[-]":"為了您更好的遊戲體驗，需重新下載安裝更新包（大小：[b][d04141]{size}M[-][/b]），[ff0000]檢測到您當前網路非WIFI連接，是否繼續下載？[-]";
                    break;
                case 20 :
                    msg =AppConst.Lang==LanguageType.cn? "为了您更好的游戏体验，有新版本更新，点击确定前往更新！":"為了您更好的遊戲體驗，有新版本更新，點擊確定前往更新！";
                break;
                case 21 :
                    msg =AppConst.Lang==LanguageType.cn? "游戏需要下载资源扩展包（大小：[b][d04141]{size}M[-][/b]），是否继续下载？":"遊戲需要下載資源擴展包（大小：[b][d04141]{size}M[-][/b]），是否繼續下載？";
                break;
                case 22 :
                    msg =AppConst.Lang==LanguageType.cn? "游戏需要下载资源扩展包（大小：[b][d04141]{size}M[-][/b]）[ff0000]检测到您当前网络非WIFI连接，是否继续下载？[-]":"遊戲需要下載資源擴展包（大小：[b][d04141]{size}M[-][/b]）[ff0000]檢測到您當前網路非WIFI連接，是否繼續下載？[-]";
                break;
                case 23 :
                    msg =AppConst.Lang==LanguageType.cn? "正在下载增量资源包(大小：[d04141]{param}[-])，请耐心等待...":"正在下載增量資源包(大小：[d04141]{param}[-])，請耐心等待...";
                break;
                case 24:
                    msg = AppConst.Lang==LanguageType.cn?"游戏需要下载增量资源包（大小：[b][d04141]{size}M[-][/b]）[ff0000]检测到您当前网络非WIFI连接，是否继续下载？[-]":"遊戲需要下載增量資源包（大小：[b][d04141]{size}M[-][/b]）[ff0000]檢測到您當前網路非WIFI連接，是否繼續下載？[-]";
                    break;
                case 25:
                    // 解压增量资源包
                    msg = AppConst.Lang==LanguageType.cn?"正在解压增量资源包...":"正在解壓增量資源包...";
                    break;
            }
            return msg;
        }
        /// <summary>
        /// Undoes the registration made in Awake, using the same name list.
        /// </summary>
        public void OnDestroy() {
            RemoveMessage(this, MessageList);
	    }
    }
}
