/*
 * Runs the startup and update pipeline as a persistent MonoBehaviour, then hands control to Lua
 * once the engine scene has loaded. Coroutines chain in a fixed order: read the address file, ask
 * the web server for the resource URL, then read the platform config.txt. That step either offers
 * a full package update or extracts bundled resources. It then syncs external resources and diffs
 * the version manifests to download changed files. Steps that wait for the user stop and resume
 * through PureMVC messages handled in OnMessage. Download threads and the unzip thread only set
 * fields, and Update polls those fields on the main thread to report progress and move to the next
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Threading;
using System.Net;
using puremvc.patterns.facade.notify;
using puremvc.interfaces;

namespace SimpleFramework.Manager {

    /// <summary>
    /// 管理器类 底层统一调用接口
    /// </summary>
    public class GameManager : LuaBehaviour {
        /// <summary>
        /// State for the full package download. downTread does the transfer into strTmpFile, and a
        /// finished download is renamed to apkSavePath before installing.
        /// </summary>
        private HttpDownLoad downTread = null;
        private string strTmpFile = null;
        private string apkSavePath = null;
        /// <summary>
        /// isDownApkIng makes Update report download progress. isDownApkOk is set by the download
        /// completion callback, and Update reads it to start installing on the main thread.
        /// </summary>
        private bool isDownApkIng = false;
        private bool isDownApkOk = false;

        /// <summary>
        /// State for downloading the full resource archive (resAllZipFile). It shares strTmpFile
        /// with the package download, so the two downloads must not run at the same time.
        /// </summary>
        private HttpDownLoad partApkDownTread = null;
        private string partApkSavePath = null;
        private string resAllFilePath = null;
        private string decompressResAllOutPath = null;
        private bool isDownPartApkIng = false;
        private bool isDownPartApkOk = false;
        /// <summary>
        /// The unzip runs on decompressThread and writes decompressPercent as a 0..1 fraction.
        /// While isDecompressResAllZipFile is true, Update reads the percent and finishes the step
        /// once it reaches 1.
        /// </summary>
        private Thread decompressThread = null;
        private bool isDecompressResAllZipFile = false;
        private float decompressPercent = 0f;

        #region 初始化相关
        /// <summary>
        /// Text of the bundled resource version file. It is written to DataPath only after
        /// extraction completes, so an interrupted first run extracts again on the next launch.
        /// </summary>
        private string streamingVersionTxt = string.Empty;
        /// <summary>
        /// 更新资源相关
        /// </summary>
        private string serverResVersionStr = string.Empty;
        /// <summary>
        /// Raw server manifest texts. Each is saved over its local file only after every file it
        /// lists has been downloaded, and an empty value means that manifest was not fetched.
        /// </summary>
        private string serverStorySoundVStr = string.Empty;
        private string serverExternalVersionStr = string.Empty;
        /// <summary>
        /// Maps each relative file path to its byte size for the current download pass. Both the
        /// external-resource pass and the main resource pass use it, and each clears it after
        /// finishing.
        /// </summary>
        private Dictionary<string, long> needDownloadFiles = new Dictionary<string, long>();
        /// <summary>
        /// Local paths whose download thread has reported completion. The download loops poll this
        /// list to know when a file is done.
        /// </summary>
        private List<string> hasDownloadFiles = new List<string>();
        /// <summary>
        /// Set when either the resource or the story-sound version code differs from the server. It
        /// also makes the platform manifest file be downloaded.
        /// </summary>
        private bool hasUpdateManifest = false;
        /// <summary>
        /// updateSize is the total bytes to fetch and downSize is the bytes counted as done so far.
        /// Progress is reported as 100 * downSize / updateSize.
        /// </summary>
        private long updateSize = 0, downSize = 0;
        #endregion

        /// <summary>
        /// Builds the fixed file paths before Init starts the coroutine chain, because later steps
        /// read these fields.
        /// </summary>
        void Awake() {
            strTmpFile = Util.DataPath + AppConst.downloadTempFile;
            apkSavePath = Util.DataPath + "pelnelor_temp.apk";
            partApkSavePath = Util.DataPath + AppConst.resAllZipFile;
            Init();
            // The handler is removed before it is registered, so registering never leaves this
            // object subscribed twice to a message.
            RemoveMessage(this, MessageList);
            RegisterMessage(this, MessageList);
        }
        /// <summary>
        /// Builds a new list on each read. Awake and OnDestroy therefore register and remove the
        /// same names.
        /// </summary>
        private List<string> MessageList {
            get {
                List<string> list = new List<string>();
                list.Add("downloadfail_platformconfig");

                list.Add("NetworkPause");
                list.Add("NetworkContinue");

                list.Add("android_goto_download");
                list.Add("openurl_goto_download");

                list.Add("check_external_resources");
                list.Add("continue_external_resouces");

                list.Add("check_build_small_apk");
                list.Add("continue_down_small_apk");

                list.Add("get_server_resurl");

                return list;
            }
        }
        /// <summary>
        /// Re-entry points for the update chain. UI or other commands send these messages after a
        /// prompt or a failure. For example, NetworkContinue resumes the resource download after a
        /// size prompt, and continue_external_resouces does the same for the external resources.
        /// </summary>
        public override void OnMessage(puremvc.interfaces.IMessage message) {
            string name = message.Name;
            object data = message.Body;
            switch (name) {
                case "downloadfail_platformconfig":
                    StartCoroutine(DownloadConfigAndCheck());
                    break;
                case "NetworkPause":
                    StartCoroutine(OnUpdateResource());
                    break;
                case "NetworkContinue":
                    StartCoroutine(StartDownLoadRes());
                    break;
                case "android_goto_download":
                    DownloadApkFile();
                    break;
                case "openurl_goto_download":
                    OpenWebPageByUrl();
                    break;
                case "check_external_resources":
                    StartCoroutine(CheckHasExternalResouces());
                    break;
                case "continue_external_resouces":
                    StartCoroutine(StartDownExernalResouces());
                    break;
                case "check_build_small_apk":
                    StartCoroutine(DownLoadPartApkAndDecompress());
                    break;
                case "continue_down_small_apk":
                    DownloadPartApkFile();
                    break;
                case "get_server_resurl":
                    StartCoroutine(GetResUrlFromServer());
                    break;
            }
        }

        /// <summary>
        /// The object survives scene loads, because it later drives Lua updates and loads the
        /// engine scene. The screen is kept awake and the frame rate is fixed before the chain
        /// starts.
        /// </summary>
        void Init() {
            DontDestroyOnLoad(gameObject);  //防止销毁自己
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = AppConst.GameFrameRate;
            StartCoroutine(ReadAddressConfig());
        }

        /// <summary>
        /// Reads address.txt from the app content path. Android reads it through WWW and other
        /// platforms read it with File.ReadAllText. The whole text becomes AppConst.WebUrl, the
        /// base for the version request.
        /// </summary>
        IEnumerator ReadAddressConfig() {
            facade.SendMessageCommand("UpdateMessage", "2");
            facade.SendMessageCommand("UpdateLoadProgress", "0");
            string resPath = Util.AppContentPath(); //游戏包资源目录
            string configfile = resPath + "address.txt";
            string configtxt = string.Empty;
            if (Application.platform == RuntimePlatform.Android) {
                WWW www = new WWW(configfile);
                yield return www;
                if (www.isDone) configtxt = www.text;
                www.Dispose();
            } else {
                configtxt = File.ReadAllText(configfile);
            }
            yield return new WaitForEndOfFrame();
            // The text is stored untrimmed, so any trailing newline in the file becomes part of
            // the URL.
            AppConst.WebUrl = configtxt;
            StartCoroutine(GetResUrlFromServer());
        }

        /// <summary>
        /// POSTs ver_key as "&lt;platform name&gt;_&lt;user platform value&gt;" to WebUrl +
        /// "/game/ver". The reply decides AppConst.ResUrl. On success the chain goes on to
        /// DownloadConfigAndCheck, and on failure it sends NetworkClosed and stops.
        /// </summary>
        IEnumerator GetResUrlFromServer() {
            string vurl = AppConst.WebUrl + "/game/ver";
            WWWForm fdata = new WWWForm();
            fdata.AddField("ver_key", AppConst.GetPlatformName() + "_" + AppConst.GetUserPlatformValue());
            WWW www = new WWW(vurl, fdata);
            yield return www;
            if (www.error != null) {
                Util.LogError(vurl + ">>web服务器连接失败：" + www.error);
                this.facade.SendMessageCommand("NetworkClosed", "10,3");
            } else {
                // The reply is pipe-separated: entry 0 is the default resource URL and entry 1 is
                // an alternate. The alternate is used only when the stored whiteuser key equals 1
                // and entry 1 is not blank. For example, "A|B" gives B for such a user and A for
                // anyone else, and "A|" gives A for everyone.
                string[] vparam = www.text.Split('|');
                string whiteKey = Util.GetKey("whiteuser");
                if (Util.HasKey(whiteKey) && Util.GetInt(whiteKey) == 1) {
                    if (vparam.Length > 1 && !vparam[1].Trim().Equals(string.Empty)) {
                        AppConst.ResUrl = vparam[1].Trim();
                    } else {
                        AppConst.ResUrl = vparam[0].Trim();
                    }
                } else {
                    AppConst.ResUrl = vparam[0].Trim();
                }
                StartCoroutine(DownloadConfigAndCheck());
            }
        }

        /// <summary>
        /// Fetches the per-platform config.txt and decides whether the installed app must be
        /// replaced before any resource work. With no network it sends NetworkClosed and ends.
        /// </summary>
        IEnumerator DownloadConfigAndCheck() {
            if (!Util.NetAvailable) {
                this.facade.SendMessageCommand("NetworkClosed", "10,1");
                yield break;
            }
            // The current time is appended as a query value, so each request URL differs and a
            // cached copy of the file is not returned.
            string vurl = AppConst.ResUrl + "platform/" + AppConst.GetUserPlatformName() + "_" + AppConst.UserSourceId + "/config.txt" + "?v=" + DateTime.Now.ToString("yyyyMMddHHmmss");
            WWW www = new WWW(vurl);
            yield return www;
            if (www.error != null) {
                Util.LogError(vurl + ">>文件下载失败：" + www.error);
                this.facade.SendMessageCommand("NetworkClosed", "11,1");
            } else {
                // config.txt is comma-separated: package URL, app version, pay switch, share
                // switch and an optional external resource version code. Entries 1 to 3 are
                // indexed without a length check.
                string[] vparam = www.text.Split(',');
                AppConst.PackageUrl = vparam[0].Trim(); //平台安装包路径
                www.Dispose();
                // Compared as version numbers, so 1.10 is newer than 1.9; ".0" lets a plain "1" parse.
                if (!AppConst.PackageUrl.Equals(string.Empty) && new Version(AppConst.AppVersion.Trim() + ".0") < new Version(vparam[1].Trim() + ".0")) {
                    // A package update is offered only when the package URL is non-empty and the
                    // server version is higher. On Android with a .apk URL the file is downloaded
                    // in-app, and every other case sends the player to the URL.
                    if (Application.platform == RuntimePlatform.Android && AppConst.PackageUrl.Trim().EndsWith(".apk")) {
                        if (File.Exists(apkSavePath)) {
                            // A package already saved by an earlier run is installed without
                            // downloading again.
                            StartInstallApk();
                        } else {
                            long updateApkSize = ResManager.GetDownloadFileLength(AppConst.PackageUrl); 
                            // The size is shown in whole megabytes. For example, 52428800 bytes
                            // becomes 52428800 / 1024 / 1024 = 50 and is formatted as "50". The
                            // message differs on Wi-Fi, and android_goto_download later starts the
                            // download.
                            string downTotalSize = string.Format("{0:F0}", (updateApkSize * 1f / 1024f / 1024f));
                            if (Util.IsWifi) {
                                this.facade.SendMessageCommand("UpdateAndroidGameVersion", "18," + downTotalSize);
                            } else {
                                this.facade.SendMessageCommand("UpdateAndroidGameVersion", "19," + downTotalSize);
                            }
                        }
                    } else {
                        // The update is done outside the app: openurl_goto_download opens
                        // AppConst.PackageUrl in a browser.
                        this.facade.SendMessageCommand("UpdateGameVerisonByUrl", "20");
                    }
                } else {
                    // No update is needed, so the server values replace the AppConst defaults.
                    // AppVersion is overwritten with the server version before resource checks
                    // begin.
                    AppConst.AppVersion = vparam[1].Trim();
                    AppConst.PaySwitch = vparam[2].Trim();
                    AppConst.ShareSwitch = vparam[3].Trim();
                    if (vparam.Length > 4) {
                        AppConst.ExternalResouceVersionCode = vparam[4].Trim();
                    }
                    CheckExtractResource(); //解压资源并检查有无更新
                }
            }
        }

        /// <summary>
        /// 检查是否已经解压资源
        /// </summary>
        public void CheckExtractResource() {
            // The resource version file in DataPath marks extraction as complete. Without it,
            // resources are extracted again from the app bundle. With it, the chain goes straight
            // to the external-resource check.
            bool isExists = Directory.Exists(Util.DataPath) && File.Exists(Util.DataPath + AppConst.sourceVersion);
            if (!isExists) {
                // A leftover package file is deleted when resources are re-extracted. After
                // DownloadApkOver wipes DataPath, the next launch either installs the saved
                // package (if config.txt still requires it) or reaches this deletion.
                if (Application.platform == RuntimePlatform.Android && File.Exists(apkSavePath)) {
                    File.Delete(apkSavePath);
                }
                StartCoroutine(OnExtractResource());    //资源解压
            } else {
                StartCoroutine(CheckHasExternalResouces());
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        IEnumerator OnExtractResource() {
            // First-run extraction. It reads the bundled version text, copies the bundled archive
            // into DataPath and unpacks it there. Depending on that version text, it then either
            // fetches the full resource archive or goes on to the external check.
            string dataPath = Util.DataPath;    //数据目录
            string resPath = Util.AppContentPath(); //游戏包资源目录
            if (!Directory.Exists(dataPath)) {
                Directory.CreateDirectory(dataPath);
            }
            facade.SendMessageCommand("UpdateMessage", "1");
            facade.SendMessageCommand("UpdateLoadProgress", "0");
            // The version text is only held in streamingVersionTxt here. It is written to DataPath
            // after all extraction steps finish.
            string svinfile = resPath + AppConst.sourceVersion;
            if (Application.platform == RuntimePlatform.Android) {
                WWW www = new WWW(svinfile);
                yield return www;
                if (www.isDone) streamingVersionTxt = www.text;
                www.Dispose();
            } else
                streamingVersionTxt = File.ReadAllText(svinfile);


            // The callback receives the WWW even when loading failed. It writes and unpacks the
            // archive only when error is null, and then always disposes the WWW and deletes the
            // local copy.
            StartCoroutine(DownloadZipFile(resPath + AppConst.buildsZipFile, (www) => {
                string localfile = Util.DataPath + AppConst.buildsZipFile;
                if (www.error == null) {
                    // The archive bytes are written to a real file first, because
                    // UPKExtra.ExtraUPK takes a file path.
                    FileStream fs = new FileStream(localfile, FileMode.OpenOrCreate);
                    fs.Write(www.bytes, 0, www.bytes.Length);
                    fs.Flush();
                    fs.Close();

                    //解压后删除
                    UPKExtra.OnDestroy();
                    UPKExtra.ExtraUPK(localfile, Util.DataPath, null);
                } else {
                    Util.LogError("资源压缩文件不存在!! " + AppConst.buildsZipFile + "   error==" + www.error);
                }
                www.Dispose();
                Util.DeleteFileFromPath(localfile);
                //down all small apk
                bool isDownSmallApk = false;    //是否检查下载小包
                // A colon in the first comma field of the bundled version text means the full
                // resource archive is still needed. For example, "12:1,a.ab:md5:100" gives the
                // first field "12:1", which splits into two parts, so isDownSmallApk becomes true.
                // A first field of "12" leaves it false.
                string[] svArr = streamingVersionTxt.Split(',');
                if (svArr != null && svArr.Length > 0) {
                    string[] fileVArr = svArr[0].Split(':');
                    if (fileVArr != null && fileVArr.Length > 1) {
                        isDownSmallApk = true;
                    }
                }
                if (isDownSmallApk) {
                    // An archive already downloaded by an earlier interrupted run is unpacked
                    // directly instead of being fetched again.
                    if (File.Exists(partApkSavePath)) {
                        decompressResAllZipFile();
                    } else {
                        StartCoroutine(DownLoadPartApkAndDecompress());
                    }
                } else {
                    // Without the extra archive, extraction is finished here, so the version file
                    // is written now to mark it complete.
                    writeStreamingVersionToDataPath();
                    StartCoroutine(CheckHasExternalResouces());
                }

            }));
        }

        /// <summary>
        /// Replaces DataPath's resource version file with the bundled text. Its presence is what
        /// CheckExtractResource tests, so it must be written only after all extraction finishes.
        /// </summary>
        void writeStreamingVersionToDataPath() {
            //进入下一步
            string serVerPath = Util.DataPath + AppConst.sourceVersion;
            if (File.Exists(serVerPath)) File.Delete(serVerPath);
            File.WriteAllText(serVerPath, streamingVersionTxt);
        }

        IEnumerator DownloadZipFile(string url, Action<WWW> finishFun) {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                url = "file://" + url;
            }
            WWW www = new WWW(url);
            yield return www;
            if (finishFun != null) {
                finishFun(www);
            }
        }

        /// <summary>
        /// With no network it reports NetworkClosed. On Wi-Fi it downloads the full resource
        /// archive at once. Otherwise it asks the player first, and continue_down_small_apk later
        /// calls DownloadPartApkFile.
        /// </summary>
        IEnumerator DownLoadPartApkAndDecompress() {
            if (!Util.NetAvailable) {
                this.facade.SendMessageCommand("NetworkClosed", "10,4");
                yield break;
            }
            if (Util.IsWifi) {
                DownloadPartApkFile();
                yield break;
            }
            // Asks the server for the archive length before downloading anything. The size shown
            // is in whole megabytes, for example 104857600 bytes shows as "100".
            long nowDownSize = ResManager.GetDownloadFileLength(AppConst.ResUrl + AppConst.resAllZipFile);
            float nowMbSize = (nowDownSize * 1f / 1024 / 1024);
            facade.SendMessageCommand("download_small_apk", "24," + nowMbSize.ToString("f0"));
        }
        /// <summary>
        /// Starts a threaded HTTP download of ResUrl + resAllZipFile into the temp file. Update
        /// then reports progress until DownloadPartApkOver sets the done flag.
        /// </summary>
        public void DownloadPartApkFile() {
            string fileUrl = AppConst.ResUrl + AppConst.resAllZipFile;
            partApkDownTread = new HttpDownLoad();
            partApkDownTread.DownLoad(fileUrl, Util.DataPath, AppConst.downloadTempFile, DownloadPartApkOver, System.Threading.ThreadPriority.Normal);
            isDownPartApkIng = true;
        }
        /// <summary>
        /// Completion callback for the HTTP download. It only sets a flag, and Update does the file
        /// work on the main thread.
        /// </summary>
        public void DownloadPartApkOver() {
            isDownPartApkOk = true;
        }

        /// <summary>
        /// Renames the finished temp file to the archive path, then starts unpacking it.
        /// </summary>
        private void DownPartApkOverAndReadyDecompress() {
            FileInfo info = new FileInfo(strTmpFile);
            info.MoveTo(partApkSavePath);
            File.Delete(strTmpFile);
            this.decompressResAllZipFile();

        }

        /// <summary>
        /// Hands the archive path and output folder to a background thread through fields, so
        /// Update is not blocked while the archive unpacks. UPKExtra.OnDestroy is called before
        /// each extraction.
        /// </summary>
        private void decompressResAllZipFile() {
            UPKExtra.OnDestroy();
            decompressResAllOutPath = Util.DataPath;
            resAllFilePath = partApkSavePath;
            decompressThread = new Thread(new ThreadStart(threadToDecompressResAllZip));
            decompressThread.Start();
        }
        /// <summary>
        /// Sets the flag that makes Update poll decompressPercent, then unpacks. The progress
        /// callback reports through setZipProgressPercent.
        /// </summary>
        void threadToDecompressResAllZip() {
            isDecompressResAllZipFile = true;
            CodeProgress progress = new CodeProgress(new CodeProgress.ProgressDelegate(setZipProgressPercent));
            UPKExtra.ExtraUPK(resAllFilePath, decompressResAllOutPath, progress);
        }
        /// <summary>
        /// Stores progress as a fraction. For example, 25 MB processed of 100 MB gives 0.25. Update
        /// treats 1 as finished.
        /// </summary>
        void setZipProgressPercent(long fileSize, long processSize) {
            decompressPercent = (float)processSize / (float)fileSize;
        }

        /// <summary>
        /// Runs on the main thread once progress reaches 1. It aborts the worker if it is still
        /// running, deletes the archive, writes the version file to mark extraction complete, and
        /// moves on to the external check.
        /// </summary>
        void decompressResAllZipFileOk() {
            if (decompressThread != null) {
                decompressThread.Abort();
            }
            decompressResAllOutPath = null;
            resAllFilePath = null;
            if (File.Exists(partApkSavePath)) File.Delete(partApkSavePath);
            writeStreamingVersionToDataPath();
            StartCoroutine(CheckHasExternalResouces());
        }

        /// <summary>
        /// 判断是否已下载热点大图
        /// </summary>
        /// <returns></returns>
        IEnumerator CheckHasExternalResouces() {
            // Only runs when AppConst.HasExternalResource is set; otherwise it goes straight to
            // ReadyDownExternalResouces with nothing queued. The local and server external
            // manifests are comma-separated. Entry 0 is a version code, and each later entry is
            // "name:md5:size", or "name:md5" in the parts read from the local file.
            if (AppConst.HasExternalResource) {  //检查是否有热点资源
                facade.SendMessageCommand("UpdateMessage", "6");
                facade.SendMessageCommand("UpdateLoadProgress", "0");
                Dictionary<string, string> oldHimgResArr = new Dictionary<string, string>();
                string oldHImgVCode = "0";
                // If the local manifest is missing, oldHImgVCode stays "0" and every server file
                // counts as new.
                bool isExists = Directory.Exists(Util.DataPath) && File.Exists(Util.DataPath + AppConst.heroImgVersion);
                if (isExists) {
                    string infile = Util.DataPath + AppConst.heroImgVersion; //本地热点
                    string filetxt = Util.GetFileText(infile);
                    string[] oldVerArr = filetxt.Split(',');
                    oldHImgVCode = oldVerArr[0];
                    for (int i = 1; i < oldVerArr.Length; i++) {
                        if (!oldVerArr[i].Trim().Equals(string.Empty)) {
                            string[] fileVArr = oldVerArr[i].Split(':');
                            if (!oldHimgResArr.ContainsKey(fileVArr[0])) {
                                oldHimgResArr[fileVArr[0]] = fileVArr[1];  //fileName=key:fileValue=md5Code
                                // The lookup key is the lower-cased file name without its last
                                // extension. For example, "Hero01.png" is stored under "hero01",
                                // with "Hero01.png" as its value.
                                string keyName = fileVArr[0].Substring(0, fileVArr[0].LastIndexOf(".")).ToLower();
                                ResManager.externalDict[keyName] = fileVArr[0];
                            }
                        }
                    }
                }
                // The server list is fetched only when there is no local manifest or its version
                // code differs from the one in config.txt. Otherwise the map built from the local
                // file stays in use.
                if (!isExists || !oldHImgVCode.Equals(AppConst.ExternalResouceVersionCode)) {
                    // The map is rebuilt from the server list only, so names that are no longer
                    // listed drop out.
                    ResManager.externalDict = null;
                    ResManager.externalDict = new Dictionary<string, string>();
                    //比较版本信息 读取服务器版本文件
                    string vurl = AppConst.ResUrl + "platform/" + AppConst.GetUserPlatformName() + "_" + AppConst.UserSourceId + "/" + AppConst.heroImgVersion + "?v=" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    WWW www = new WWW(vurl);
                    yield return www;
                    if (www.error != null) {
                        Util.LogError(vurl + ">>文件下载失败：" + www.error);
                        this.facade.SendMessageCommand("NetworkClosed", "11,3");
                        yield break;
                    } else {
                        serverExternalVersionStr = www.text;
                        www.Dispose();
                        string[] hiVerArr = serverExternalVersionStr.Split(',');
                        for (int i = 1; i < hiVerArr.Length; i++) {
                            if (!hiVerArr[i].Trim().Equals(string.Empty)) {
                                string[] fileVArr = hiVerArr[i].Split(':');
                                //fileName=key:fileValue=md5Code
                                string keyName = fileVArr[0].Substring(0, fileVArr[0].LastIndexOf(".")).ToLower();
                                ResManager.externalDict[keyName] = fileVArr[0];
                                // A file is queued when it is new or its md5 differs. Its size,
                                // the third field, is added to the total.
                                if (!oldHimgResArr.ContainsKey(fileVArr[0]) || !oldHimgResArr[fileVArr[0]].Equals(fileVArr[1])) {
                                    needDownloadFiles[fileVArr[0]] = long.Parse(fileVArr[2]);
                                    updateSize += long.Parse(fileVArr[2]);
                                }
                            }
                        }
                    }
                }
            }
            StartCoroutine(ReadyDownExternalResouces());
        }

        /// <summary>
        /// At 1 MB or more, the player is asked first, with the size given to two decimals (for
        /// example "21,2.50"), and continue_external_resouces resumes later. Smaller totals
        /// download without asking.
        /// </summary>
        IEnumerator ReadyDownExternalResouces() {
            float mbsize = updateSize / 1024f / 1024f;
            if (mbsize >= 1f) {
                if (Util.IsWifi) {
                    facade.SendMessageCommand("download_external_resouces", "21," + mbsize.ToString("f2"));
                } else {
                    facade.SendMessageCommand("download_external_resouces", "22," + mbsize.ToString("f2"));
                }
                yield break;
            } else {
                StartCoroutine(StartDownExernalResouces());
            }
        }

        /// <summary>
        /// Downloads each queued external file under the platform folder, then saves the server
        /// manifest and resets the queue and counters. It always ends by starting OnUpdateResource,
        /// even when nothing was queued.
        /// </summary>
        IEnumerator StartDownExernalResouces() {
            if (needDownloadFiles != null && needDownloadFiles.Count > 0) {
                facade.SendMessageCommand("UpdateMessage", "7");
                facade.SendMessageCommand("UpdateLoadProgress", "0");
                foreach (KeyValuePair<string, long> pair in needDownloadFiles) {
                    string random = DateTime.Now.ToString("yyyyMMddHHmmss");
                    string localfile = (Util.DataPath + pair.Key).Trim();
                    // A key that would resolve outside DataPath is skipped, and its size is still
                    // counted so the progress bar can reach 100.
                    if (!IsInsideDataPath(localfile)) {
                        Util.LogError("文件路径不在数据目录内: " + pair.Key);
                        downSize += pair.Value;
                        continue;
                    }
                    string path = Path.GetDirectoryName(localfile);
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                    // External files live under platform/<user platform name>_<source id>/ on the
                    // resource server, unlike the main resources, which sit directly under ResUrl.
                    string fileUrl = AppConst.ResUrl + "platform/" + AppConst.GetUserPlatformName() + "_" + AppConst.UserSourceId + "/" + pair.Key + "?v=" + random;
                    BeginDownload(fileUrl, localfile);

                    // While the thread downloads, progress is advanced by 100 bytes per frame, up
                    // to this file's size. For example, with updateSize 10000 and a 1000-byte
                    // file, ten frames move the bar from 0 to 10 and it then waits. After
                    // completion downSize becomes 1000, which reports 10.
                    long countSize = downSize;
                    while (!(IsDownOK(localfile))) {
                        if (countSize < downSize + pair.Value) {
                            countSize += 100;
                            facade.SendMessageCommand("UpdateLoadProgress", (int)(100f * countSize / updateSize));
                        }
                        yield return new WaitForEndOfFrame();
                    }
                    yield return new WaitForEndOfFrame();
                    downSize += pair.Value;
                    facade.SendMessageCommand("UpdateLoadProgress", (int)(100f * downSize / updateSize));
                }
                downSize = updateSize;
                facade.SendMessageCommand("UpdateLoadProgress", "100");
                yield return new WaitForEndOfFrame();
                // The manifest is saved only after the loop, so an interrupted pass leaves the old
                // manifest in place and the same files are queued again next time.
                if (!serverExternalVersionStr.Equals(string.Empty))
                    File.WriteAllText(Util.DataPath + AppConst.heroImgVersion, serverExternalVersionStr);
                needDownloadFiles.Clear();
                hasDownloadFiles.Clear();
                updateSize = 0;
                downSize = 0;
            }
            StartCoroutine(OnUpdateResource());
        }

        /// <summary>
        /// 更新资源
        /// </summary>
        IEnumerator OnUpdateResource() {
            // Fetches version.txt for the current resource and story-sound version codes, then
            // diffs the manifests in CompareResourceVersion. NetworkPause re-runs this from the
            // start.
            if (!Util.NetAvailable) {
                this.facade.SendMessageCommand("NetworkClosed", "10,2");
                yield break;
            }
            facade.SendMessageCommand("UpdateMessage", "3");
            facade.SendMessageCommand("UpdateLoadProgress", "0");
            yield return new WaitForEndOfFrame();
            string random = DateTime.Now.ToString("yyyyMMddHHmmss");
            string vurl = AppConst.ResUrl + "version.txt" + "?v=" + random;
            WWW www = new WWW(vurl);
            yield return www;
            if (www.error != null) {
                Util.LogError(vurl + ">>文件下载失败：" + www.error);
                this.facade.SendMessageCommand("NetworkClosed", "11,2");
                yield break;
            } else {
                // version.txt is pipe-separated: the resource version code, then the story-sound
                // version code. Both entries are required.
                string[] vparam = www.text.Split('|');
                AppConst.ResVersion = vparam[0].Trim(); //资源版本CODE
                AppConst.StorySoundVersionCode = vparam[1].Trim(); //剧情音效版本CODE
                www.Dispose();

                StartCoroutine(CompareResourceVersion());
            }
        }

        IEnumerator CompareResourceVersion() {
            // The queue and counters are reset, so anything left from the external pass does not
            // leak into this one.
            needDownloadFiles.Clear();
            hasDownloadFiles.Clear();
            updateSize = 0;
            downSize = 0;
            string infile = Util.DataPath + AppConst.sourceVersion;
            string filetxt = Util.GetFileText(infile);
            string[] oldVerArr = filetxt.Split(',');
            Dictionary<string, string> oldRes = new Dictionary<string, string>();
            for (int i = 1; i < oldVerArr.Length; i++) {
                if (!oldVerArr[i].Trim().Equals(string.Empty)) {
                    string[] fileVArr = oldVerArr[i].Split(':');
                    if (!oldRes.ContainsKey(fileVArr[0])) {
                        oldRes[fileVArr[0]] = fileVArr[1];
                    }
                }
            }

            //检查资源更新
            string oldRVCode = oldVerArr[0];
            // The stored first field may carry a colon suffix from the bundled file, so only the
            // part before the colon is compared. For example, "12:1" is compared as "12".
            string[] tmovarr = oldRVCode.Split(':');
            if (tmovarr != null && tmovarr.Length > 1) {
                oldRVCode = tmovarr[0];
            }
            // The full server manifest is downloaded only when the version codes differ. Matching
            // codes mean no resource file is queued.
            if (!oldRVCode.Equals(AppConst.ResVersion)) {
                hasUpdateManifest = true;
                string newVerUrl = AppConst.ResUrl + AppConst.sourceVersion + "?v=" + DateTime.Now.ToString("yyyyMMddHHmmss");
                WWW www = new WWW(newVerUrl);
                yield return www;
                if (www.error != null) {
                    Util.LogError(newVerUrl + ">>文件下载失败：" + www.error);
                    this.facade.SendMessageCommand("NetworkClosed", "11,2");
                    yield break;
                } else {
                    serverResVersionStr = www.text;
                    www.Dispose();
                    string[] serverVersionArr = serverResVersionStr.Split(',');
                    for (int j = 1; j < serverVersionArr.Length; j++) {
                        if (!serverVersionArr[j].Trim().Equals(string.Empty)) {
                            string[] serverfileVArr = serverVersionArr[j].Split(':');
                            // A server entry is queued when the local manifest lacks it or its md5
                            // differs. For example, with a local "a.ab:111" and a server
                            // "a.ab:222:500", a.ab is queued with 500 bytes.
                            if (!oldRes.ContainsKey(serverfileVArr[0]) || !oldRes[serverfileVArr[0]].Equals(serverfileVArr[1])) {
                                needDownloadFiles[serverfileVArr[0]] = long.Parse(serverfileVArr[2]);
                                updateSize += long.Parse(serverfileVArr[2]);
                            }
                        }
                    }
                }
            }

            //检查剧情音效包更新
            string ssvfile = Util.DataPath + AppConst.storySoundVersion;
            // Story-sound updates are checked only when a local story-sound manifest already
            // exists. Without one, no story-sound file is queued here.
            if (File.Exists(ssvfile)) {
                string ssvtxt = Util.GetFileText(ssvfile);
                string[] oldSsvArr = ssvtxt.Split(',');
                Dictionary<string, string> oldSsvDict = new Dictionary<string, string>();
                for (int j = 1; j < oldSsvArr.Length; j++) {
                    if (!oldSsvArr[j].Trim().Equals(string.Empty)) {
                        string[] fileVArr = oldSsvArr[j].Split(':');
                        if (!oldSsvDict.ContainsKey(fileVArr[0])) {
                            oldSsvDict[fileVArr[0]] = fileVArr[1];
                        }
                    }
                }
                if (!oldSsvArr[0].Equals(AppConst.StorySoundVersionCode)) {
                    hasUpdateManifest = true;
                    string newSsvUrl = AppConst.ResUrl + AppConst.storySoundVersion + "?v=" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    WWW www = new WWW(newSsvUrl);
                    yield return www;
                    if (www.error != null) {
                        Util.LogError(newSsvUrl + ">>文件下载失败：" + www.error);
                        this.facade.SendMessageCommand("NetworkClosed", "11,2");
                        yield break;
                    } else {
                        serverStorySoundVStr = www.text;
                        www.Dispose();
                        string[] serverStorySoundArr = serverStorySoundVStr.Split(',');
                        for (int j = 1; j < serverStorySoundArr.Length; j++) {
                            if (!serverStorySoundArr[j].Trim().Equals(string.Empty)) {
                                string[] serverStorySoundfileVArr = serverStorySoundArr[j].Split(':');
                                if (!oldSsvDict.ContainsKey(serverStorySoundfileVArr[0]) ||
                                    !oldSsvDict[serverStorySoundfileVArr[0]].Equals(serverStorySoundfileVArr[1])) {
                                    needDownloadFiles[serverStorySoundfileVArr[0]] = long.Parse(serverStorySoundfileVArr[2]);
                                    updateSize += long.Parse(serverStorySoundfileVArr[2]);
                                }
                            }
                        }
                    }
                }
            }
            //检查清单更新
            if (hasUpdateManifest) {
                // When either manifest changed, the file named by the platform name is downloaded
                // too. Its length is read from the response headers and added to the total.
                string newAPUrl = AppConst.ResUrl + AppConst.GetPlatformName();
                WebRequest request = WebRequest.Create(newAPUrl);
                long newAPLength;
                try {
                    // GetResponse is synchronous, so the coroutine's frame waits for the response.
                    // The connection is closed by the using block after the length is read.
                    using (WebResponse response = request.GetResponse()) newAPLength = response.ContentLength;
                } catch (WebException e) {
                    Util.LogError(newAPUrl + ">>文件下载失败：" + e.Message);
                    this.facade.SendMessageCommand("NetworkClosed", "11,2");
                    yield break;
                }
                updateSize += newAPLength;
                needDownloadFiles[AppConst.GetPlatformName()] = newAPLength;
            }

            StartCoroutine(BeforeStartDownload());
        }

        /// <summary>
        /// At 1 MB or more, the player is asked with the size in MB, and NetworkContinue resumes
        /// StartDownLoadRes. Smaller totals continue after one frame.
        /// </summary>
        IEnumerator BeforeStartDownload() {
            float dlm = updateSize / 1024f / 1024f;
            if (dlm >= 1f) {
                if (Util.IsWifi) {
                    facade.SendMessageCommand("NetworkNoWifi", "16," + dlm.ToString("f2"));
                } else {
                    facade.SendMessageCommand("NetworkNoWifi", "17," + dlm.ToString("f2"));
                }
            } else {
                yield return new WaitForEndOfFrame();
                StartCoroutine(StartDownLoadRes());
            }
        }

        /// <summary>
        /// Downloads each queued resource through the thread manager, then saves both server
        /// manifests and clears the queue. It always proceeds to OnResourceInited.
        /// </summary>
        IEnumerator StartDownLoadRes() {
            if (needDownloadFiles != null && needDownloadFiles.Count > 0) {
                facade.SendMessageCommand("UpdateMessage", "4");
                facade.SendMessageCommand("UpdateLoadProgress", "0");
                foreach (KeyValuePair<string, long> pair in needDownloadFiles) {
                    string random = DateTime.Now.ToString("yyyyMMddHHmmss");
                    string localfile = (Util.DataPath + pair.Key).Trim();
                    if (!IsInsideDataPath(localfile)) {
                        Util.LogError("文件路径不在数据目录内: " + pair.Key);
                        downSize += pair.Value;
                        continue;
                    }
                    string path = Path.GetDirectoryName(localfile);
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                    // Main resource files are fetched directly under ResUrl using their manifest
                    // path.
                    string fileUrl = AppConst.ResUrl + pair.Key + "?v=" + random;
                    BeginDownload(fileUrl, localfile);

                    long countSize = downSize;
                    while (!(IsDownOK(localfile))) {
                        if (countSize < downSize + pair.Value) {
                            countSize += 100;
                            facade.SendMessageCommand("UpdateLoadProgress", (int)(100f * countSize / updateSize));
                        }
                        yield return new WaitForEndOfFrame();
                    }
                    yield return new WaitForEndOfFrame();
                    downSize += pair.Value;
                    facade.SendMessageCommand("UpdateLoadProgress", (int)(100f * downSize / updateSize));
                }
                downSize = updateSize;
                facade.SendMessageCommand("UpdateLoadProgress", "100");
                yield return new WaitForEndOfFrame();
                // Manifests are saved only after every file is done. An interrupted pass keeps the
                // old codes and md5s, so the same files are compared and queued again on the next
                // run.
                if (!serverResVersionStr.Equals(string.Empty))
                    File.WriteAllText(Util.DataPath + AppConst.sourceVersion, serverResVersionStr);
                if (!serverStorySoundVStr.Equals(string.Empty))
                    File.WriteAllText(Util.DataPath + AppConst.storySoundVersion, serverStorySoundVStr);
                needDownloadFiles.Clear();
                hasDownloadFiles.Clear();
            }
            StartCoroutine(OnResourceInited());
        }

        /// <summary>
        /// Polled once per frame by both download loops. It matches the exact local path string
        /// that BeginDownload was given.
        /// </summary>
        bool IsDownOK(string file) {
            return hasDownloadFiles.Contains(file);
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, so ".." segments are resolved before the
        /// prefix test, and a separator is added to the base so a sibling folder with a longer name
        /// does not match. For example, with DataPath "/d/", the key "../x" resolves to "/x" and is
        /// rejected. The comparison is ordinal and case-sensitive.
        /// </summary>
        private static bool IsInsideDataPath(string file) {
            string dataPath = Util.DataPath;
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(dataPath) ? "." : dataPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(file);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Queues an UpdateDownload event with the URL and local path for the thread manager.
        /// OnThreadCompleted then receives its completion.
        /// </summary>
        void BeginDownload(string url, string file) {    //线程下载
            object[] param = new object[2] { url, file };
            ThreadEvent ev = new ThreadEvent();
            ev.Key = "UpdateDownload";
            ev.evParams.AddRange(param);
            ThreadManager.AddEvent(ev, OnThreadCompleted);   //线程下载
        }
        /// <summary>
        /// 线程完成
        /// </summary>
        /// <param name="data"></param>
        void OnThreadCompleted(NotiData data) {
            // Only UpdateDownload completions are recorded. The reported parameter is added to
            // hasDownloadFiles, which ends the matching wait loop.
            switch (data.evName) {
                case "UpdateExtract":   //解压一个完成
                    break;
                case "UpdateDownload":  //下载一个完成
                    hasDownloadFiles.Add(data.evParam.ToString());
                    break;
                case "UpdateProgress":
                    break;
            }
        }

        /// <summary>
        /// Resources are final by now. It initialises the resource manager, starts Lua and runs the
        /// three logic scripts, then sets initialize so Update, LateUpdate and FixedUpdate start
        /// forwarding to Lua.
        /// </summary>
        IEnumerator OnResourceInited() {
            facade.SendMessageCommand("UpdateMessage", "8");
            facade.SendMessageCommand("UpdateLoadProgress", "0");
            yield return new WaitForEndOfFrame();
            ResManager.Initialize();    //初始化资源管理器    

            LuaManager.Start();    //启动所有lua文件
            LuaManager.DoFile("Logic/Network"); //加载网络
            LuaManager.DoFile("Logic/GameManager");
            LuaManager.DoFile("Logic/UiManager");

            initialize = true;
            yield return new WaitForEndOfFrame();
            StartCoroutine(LoadEngineScene());
        }

        /// <summary>
        /// 从打包中加载引擎场景
        /// </summary>
        /// <returns></returns>
        IEnumerator LoadEngineScene() {
            // Loads the engine scene from its packed file while easing the displayed progress
            // toward the real progress, then activates the scene and starts networking.
            facade.SendMessageCommand("UpdateMessage", "5");
            facade.SendMessageCommand("UpdateLoadProgress", "0");
            //从打包中加载场景,需要先解压Unity3D文件
            int displayProgress = 0;
            int toProgress = 0;
            AsyncOperation ao = ResManager.LoadSceneByName("engine/enginescene.unity3d", "EngineScene");
            // With activation held back, Unity stops progress at 0.9, so this loop runs until the
            // load is ready but not yet shown. The bar rises by at most 1 per frame toward
            // progress * 100.
            ao.allowSceneActivation = false;
            while (ao.progress < 0.9f) {
                toProgress = (int)(ao.progress * 100);
                while (displayProgress < toProgress) {
                    displayProgress += 1;
                    facade.SendMessageCommand("UpdateLoadProgress", displayProgress);
                    yield return new WaitForEndOfFrame();
                }
                yield return new WaitForEndOfFrame();
            }
            // Then the bar moves to 100 in steps of 2, capped so it never goes past 100. For
            // example, 89 goes through 91 and 99, and the next step, 101, is shown as 100.
            toProgress = 100;
            while (displayProgress < toProgress) {
                displayProgress += 2;
                facade.SendMessageCommand("UpdateLoadProgress", (displayProgress > 100 ? 100 : displayProgress));
                yield return new WaitForEndOfFrame();
            }
            ao.allowSceneActivation = true;
            yield return ao;
            if (ao.isDone) {
                // Device details are stored, the UI is adapted and networking starts only after
                // the scene is active, before Lua is told initialisation is done.
                AppConst.UserDeviceUniqueId = SystemInfo.deviceUniqueIdentifier;
                AppConst.UserDeviceName = SystemInfo.deviceModel;
                Util.AdaptiveUI(GameObject.FindObjectOfType<UIRoot>(), AppConst.GameWidth, AppConst.GameHeight);
                NetManager.OnInit();     //启动网络连接
                CallMethod("OnInitOK");   //初始化完成
            }
        }

        #region Public    =======================
        /// <summary>
        /// Starts a threaded download of the package URL into the temp file. Update reports
        /// progress while isDownApkIng is set.
        /// </summary>
        public void DownloadApkFile() {
            downTread = new HttpDownLoad();
            downTread.DownLoad(AppConst.PackageUrl, Util.DataPath, AppConst.downloadTempFile, DownloadApkOver, System.Threading.ThreadPriority.Normal);
            isDownApkIng = true;
        }
        /// <summary>
        /// Completion callback: it clears DataPath except the temp file and saved package, so
        /// resources are extracted again after the new install. Then it sets the flag that Update
        /// acts on.
        /// </summary>
        public void DownloadApkOver() {
            DeleteDirChildFiles(Util.DataPath);
            isDownApkOk = true;
        }
        /// <summary>
        /// Renames the finished temp file to the package path, then installs from there.
        /// </summary>
        private void DownOkAndReadyInstallApk() {
            FileInfo info = new FileInfo(strTmpFile);
            info.MoveTo(apkSavePath);
            File.Delete(strTmpFile);
            StartInstallApk();

        }
        /// <summary>
        /// The first attempt passes bReTry as true. If it fails, a second attempt passes false,
        /// which makes InstallAPK target the system package installer activity directly.
        /// </summary>
        private void StartInstallApk() {
            bool retVal = InstallAPK(apkSavePath, true);
            if (retVal != true) {
                retVal = InstallAPK(apkSavePath, retVal);
                if (retVal)
                    return;
            }
        }
        /// <summary>
        /// Builds an ACTION_VIEW intent for the package file and starts it from the Unity activity.
        /// Any exception is logged and turned into false instead of being thrown.
        /// </summary>
        private bool InstallAPK(string path, bool bReTry) {
            try {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                string intentActionView = intentClass.GetStatic<string>("ACTION_VIEW");
                AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[] { intentActionView });

                int intentFlagNewTask = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
                intent.Call<AndroidJavaObject>("setFlags", new object[] { intentFlagNewTask });

                AndroidJavaObject uriObj = new AndroidJavaObject("java.io.File", new object[] { path });
                AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

                AndroidJavaClass versionClass = new AndroidJavaClass("android.os.Build$VERSION");
                int sdkInt = versionClass.GetStatic<int>("SDK_INT");
                // From API level 24 the file is shared through a FileProvider URI with read
                // permission granted. The authority is the package name plus ".fileprovider" and
                // must match the manifest. Older versions use a plain file URI.
                if (sdkInt >= 24) // AndroidOS 7.0
                {
                    // FileProvider的Authorities必需和AndroidManifest里面定义的一致！
                    AndroidJavaObject packageName = currentActivity.Call<AndroidJavaObject>("getPackageName");
                    string packageNameStr = packageName.Call<string>("toString");
                    #region FileProvider
                    AndroidJavaClass arg = new AndroidJavaClass("android.support.v4.content.FileProvider");
                    AndroidJavaObject javaObject = arg.CallStatic<AndroidJavaObject>("getUriForFile",
                        new object[] {
							currentActivity,
							packageNameStr + ".fileprovider",   //防止跟其他应用名冲突
							uriObj
						});
                     int flagGrantReadUriPermission = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
                     intent.Call<AndroidJavaObject>("addFlags", new object[] { flagGrantReadUriPermission });
                     intent.Call<AndroidJavaObject>("setDataAndType", new object[] { javaObject, "application/vnd.android.package-archive" });
                    #endregion
                } else {
                    AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                    AndroidJavaObject uriObj2 = uriClass.CallStatic<AndroidJavaObject>("fromFile", new object[] { uriObj });
                    intent.Call<AndroidJavaObject>("setDataAndType", new object[] { uriObj2, "application/vnd.android.package-archive" });
                }
                // On the retry path the intent names the package installer activity explicitly.
                if (bReTry == false) {
                    intent.Call<AndroidJavaObject>("addFlags", new object[] { intentFlagNewTask });
                    intent.Call<AndroidJavaObject>("setClassName", new object[] { "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity" });
                }
                currentActivity.Call("startActivity", new object[] { intent });
                Util.LogError("Install New Apk Ok");
                return true;
            } catch (Exception e) {
                Util.LogError("Error Install APK:" + e.Message + " -- " + e.StackTrace + "  bRetry=" + bReTry);
                return false;
            }
        }
        private void OpenWebPageByUrl() {
            if (AppConst.PackageUrl != null && !string.Empty.Equals(AppConst.PackageUrl.Trim())) {
                Util.LogError("前往下载>>>>>>>>>");
                Application.OpenURL(AppConst.PackageUrl);
            }
        }
        /// <summary>
        /// 删除目录下的所有文件（忽略临时文件）
        /// </summary>
        private void DeleteDirChildFiles(string srcPath) {
            // Deletes every subfolder recursively and every file except the temp download and the
            // saved package. Any exception is logged and stops the remaining deletions.
            if (Directory.Exists(srcPath)) {
                try {
                    DirectoryInfo dir = new DirectoryInfo(srcPath);
                    FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                    foreach (FileSystemInfo i in fileinfo) {
                        if (i is DirectoryInfo)  //判断是否文件夹
                        {
                            DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                            subdir.Delete(true);          //删除子目录和文件
                        } else {
                            // Paths are matched by exact string against the stored paths, so the
                            // two files are kept only when the FullName strings are identical.
                            if (i.FullName.Equals(strTmpFile) || i.FullName.Equals(apkSavePath))
                                continue;
                            File.Delete(i.FullName);      //删除指定文件
                        }
                    }
                } catch (Exception ex) {
                    Util.LogError("删除目录下文件出错>>>" + ex.StackTrace);
                }
            }
        }

        #endregion

        /// <summary>
        /// Because the branches are chained, only one of package download, archive download or
        /// unzip is reported per frame. Each finishes by clearing its flag and calling the next
        /// step. Lua ticks only after initialize is set.
        /// </summary>
        void Update() {
            if (isDownApkIng) {
                if (isDownApkOk) {
                    isDownApkIng = false;
                    this.DownOkAndReadyInstallApk();
                } else {
                    facade.SendMessageCommand("downloadapk", "15," + String.Format("{0:F0}M/{1:F0}M", (downTread.currentLength * 1f / 1024f / 1024f), (downTread.totalLength * 1f / 1024f / 1024f)));
                    facade.SendMessageCommand("UpdateLoadProgress", (int)(100d * downTread.currentLength / downTread.totalLength));
                }
            } else if (isDownPartApkIng) {
                // Download progress is shown as "current/total" in whole megabytes plus a
                // percentage. The done flag is checked after reporting, so the last frame still
                // shows progress.
                facade.SendMessageCommand("downloadapk", "23," + String.Format("{0:F0}M/{1:F0}M", (partApkDownTread.currentLength * 1f / 1024f / 1024f), (partApkDownTread.totalLength * 1f / 1024f / 1024f)));
                facade.SendMessageCommand("UpdateLoadProgress", (int)(100d * partApkDownTread.currentLength / partApkDownTread.totalLength));
                if (isDownPartApkOk) {
                    isDownPartApkIng = false;
                    this.DownPartApkOverAndReadyDecompress();
                }
            } else if (isDecompressResAllZipFile) {
                facade.SendMessageCommand("UpdateMessage", "25");
                facade.SendMessageCommand("UpdateLoadProgress", (int)(100d * decompressPercent));
                // Unzip finishes when the fraction reaches 1. The flag is cleared first, so the
                // completion step runs only once.
                if (decompressPercent >= 1f) {
                    isDecompressResAllZipFile = false;
                    decompressResAllZipFileOk();
                }
            }


            if (LuaManager != null && initialize) {
                LuaManager.Update();
            }
        }
        void LateUpdate() {
            if (LuaManager != null && initialize) {
                LuaManager.LateUpate();
            }
        }
        void FixedUpdate() {
            if (LuaManager != null && initialize) {
                LuaManager.FixedUpdate();
            }
        }
        /// <summary>
        /// Unloads networking and Lua and unregisters the same message names registered in Awake.
        /// </summary>
        void OnDestroy() {
            if (NetManager != null) {
                NetManager.Unload();
            }
            if (LuaManager != null) {
                LuaManager.Destroy();
            }
            initialize = false;
            RemoveMessage(this, MessageList);
            Util.Log("~GameManager was destroy!");
        }
    }
}
