/*
 * Loads AssetBundles from Util.DataPath and loads each bundle's dependencies first through the
 * manifest read by Initialize. Loaded bundles are cached under their lowercase name ending in
 * AppConst.ExtName, and Resources is used when the bundle file is not on disk. Initialize must run
 * first, because it creates the cache and loads the manifest that dependency loading needs. The
 * component also runs a sound-pack update: the download and an unpacking thread set flags and a
 * percentage, and Update polls them on the main thread and reports progress to MainCtrl through
 * Util.CallMethod. Each finished stage starts the next, and the last stage fetches the version
 * file.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using System;
using System.Security.Policy;
using System.Threading;
using System.Net;
using System.Security.Cryptography;

namespace SimpleFramework.Manager {
    public class ResourceManager : View {
        AssetBundleManifest manifest;
        AssetBundle assetbundle;
        Dictionary<string, AssetBundle> bundles;

        /// <summary>
        /// Preferred variant names, best first, read by RemapVariantName; while the array stays
        /// empty, every name comes back unchanged.
        /// </summary>
        string[] m_Variants = new string[0];

        //外部资源是否开启的字典
        public Dictionary<string, string> externalDict = new Dictionary<string, string>();

        //是否开始下载
        bool isDownIng = false;
        //是否下载结束
        bool isDownOk = false;
        //http下载线程
        HttpDownLoad dlThread;
        //解压线程
        Thread decompressThread;
        //判断解压是否完成
        bool isDecompress = false;
        //解压的百分比
        float decompressPercent = 0.0f;
        //zip文件路径
        string zipSourcePath = null;
        string zipTargetPath = null;

        void Update() {
            if (Time.frameCount % 2000 == 0) {
                StartCoroutine(ClearUnusedAssets());
            }

            //判断下载执行
            if (isDownIng) {
                //零散资源
                Util.CallMethod("MainCtrl", "ShowZipFileProgress", 1, dlThread.currentLength, dlThread.totalLength);
                if (isDownOk) {
                    // isDownOk stays true afterwards, so clearing isDownIng first makes the
                    // completion step run only once.
                    isDownIng = false;
                    DownLoadPartSoundZipOver();
                }
            } else if (isDecompress) {
                //解压
                Util.CallMethod("MainCtrl", "ShowZipFileProgress", 2, decompressPercent);
                if (decompressPercent >= 1.0f) {
                    // Clearing isDecompress before the call keeps decompressZipFileOk from running
                    // again on later frames.
                    isDecompress = false;
                    decompressZipFileOk();
                }
            }
        }

        IEnumerator ClearUnusedAssets() {
            yield return Resources.UnloadUnusedAssets();
        }

        public void Initialize() {
            // The manifest bundle file is named after the platform. If it is missing, the method
            // returns with an empty cache and no manifest, and later loads log an error in
            // LoadDependencies but still load the requested bundle.
            byte[] stream = null;
            string uri = string.Empty;
            bundles = new Dictionary<string, AssetBundle>();
            uri = Util.DataPath + AppConst.GetPlatformName();
            if (!File.Exists(uri)) return;

            stream = File.ReadAllBytes(uri);
            assetbundle = AssetBundle.LoadFromMemory(stream);
            manifest = assetbundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            // Unload(false) frees the bundle's data, but the manifest object already loaded from
            // it stays usable.
            assetbundle.Unload(false);
        }

        //保存到缓存中
        public void SaveAssetBundle(string bundlename, AssetBundle bundle, bool isSave = true) {
            // The first bundle stored under a name is kept; a later one with the same key is
            // ignored and is not unloaded here.
            if (isSave && !bundles.ContainsKey(bundlename)) {
                bundles.Add(bundlename, bundle);
            }
        }

        /// <summary>
        /// Returns null for names not in the cache; the key must be the full lowercase name with
        /// AppConst.ExtName, as LoadAssetBundle stores it.
        /// </summary>
        public AssetBundle ExistAssetBundle(string bundlename) {
            AssetBundle ab = null;
            bundles.TryGetValue(bundlename, out ab);
            return ab;
        }

        public AssetBundle GetAssetBundle(string abname, bool isSave = true) {
            // Lowercasing happens before the extension is appended, so "UI/Main" is looked up as
            // "ui/main" followed by AppConst.ExtName.
            abname = abname.ToLower();
            AssetBundle bundle = LoadAssetBundle(abname, isSave);
            return bundle;
        }

        AssetBundle LoadAssetBundle(string abname, bool isSave) {
            // Returns the cached bundle when present. Otherwise it loads every dependency first,
            // then reads the whole file into memory and loads the bundle. With isSave false,
            // neither the bundle nor its dependencies enter the cache. A missing file makes
            // File.ReadAllBytes throw.
            if (!abname.EndsWith(AppConst.ExtName)) {
                abname += AppConst.ExtName;
            }
            AssetBundle bundle = null;
            if (!bundles.ContainsKey(abname)) {
                byte[] stream = null;
                string uri = Util.DataPath + abname;
                LoadDependencies(abname, isSave);

                stream = File.ReadAllBytes(uri);

                bundle = AssetBundle.LoadFromMemory(stream);
                if (isSave && !bundles.ContainsKey(abname)) {
                    bundles.Add(abname, bundle);
                }
            } else {
                bundles.TryGetValue(abname, out bundle);
            }
            return bundle;
        }

        /// <summary>
        /// 载入依赖
        /// </summary>
        void LoadDependencies(string name, bool isSave) {
            if (manifest == null) {
                Util.LogError("LoadDependencies>>Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
                return;
            }
            // Get dependecies from the AssetBundleManifest object..
            string[] dependencies = manifest.GetAllDependencies(name);
            if (dependencies.Length == 0) return;

            // Names are remapped to their chosen variant in one pass and loaded in a second; blank
            // entries are skipped in both passes.
            for (int i = 0; i < dependencies.Length; i++) {
                if (!string.Empty.Equals(dependencies[i].Trim())) {
                    dependencies[i] = RemapVariantName(dependencies[i]);
                }
            }
            for (int i = 0; i < dependencies.Length; i++) {
                if (!string.Empty.Equals(dependencies[i].Trim())) {
                    LoadAssetBundle(dependencies[i], isSave);
                }
            }
        }

        string RemapVariantName(string assetBundleName) {
            string[] bundlesWithVariant = manifest.GetAllAssetBundlesWithVariant();

            // If the asset bundle doesn't have variant, simply return.
            if (System.Array.IndexOf(bundlesWithVariant, assetBundleName) < 0)
                return assetBundleName;

            // Names have the form base.variant. Among bundles with the same base, the one whose
            // variant comes earliest in m_Variants wins. With m_Variants {"hd","sd"} and the name
            // "tex.sd", both "tex.sd" and "tex.hd" match, and "tex.hd" at index 0 is returned.
            // When nothing matches, the name is returned as given.
            string[] split = assetBundleName.Split('.');

            int bestFit = int.MaxValue;
            int bestFitIndex = -1;
            // Loop all the assetBundles with variant to find the best variant.
            for (int i = 0; i < bundlesWithVariant.Length; i++) {
                string[] curSplit = bundlesWithVariant[i].Split('.');
                if (curSplit[0] != split[0])
                    continue;

                int found = System.Array.IndexOf(m_Variants, curSplit[1]);

                if (found != -1 && found < bestFit) {
                    bestFit = found;
                    bestFitIndex = i;
                }
            }

            if (bestFitIndex != -1) {
                return bundlesWithVariant[bestFitIndex];
            } else {
                return assetBundleName;
            }
        }

        //从Resources中加载资源
        public T loadFromResources<T>(string path) where T : UnityEngine.Object {
            // The as cast gives null when nothing is found at the path or the asset is not a T.
            return LoadFromResources(path, typeof(T)) as T;
        }

        UnityEngine.Object LoadFromResources(string path, Type type = null) {
            if (type == null) {
                return Resources.Load(path);
            } else {
                return Resources.Load(path, type);
            }
        }

        public GameObject GetPrefabFromLocal(string mdn) {
            string url = "Assets/Game/Builds/" + mdn + ".prefab";
            GameObject go = null;
            return go;
        }

        //是否存在本地缓存
        public bool ExistABinCache(string bundleName) {
            // The name is used as given, with no lowercasing and no extension added, so callers
            // pass the full bundle file name.
            return File.Exists(Util.DataPath + bundleName);
        }

        public string HasExternalImg(string bundleName) {
            string path = null;
            if (AppConst.HasExternalResource && externalDict.ContainsKey(bundleName.ToLower())) {
                path = externalDict[bundleName.ToLower()];
            }
            return path;
        }

        public AsyncOperation LoadSceneByName(string path, string sname) {
            // The scene's bundle is loaded and cached before the async load so that LoadSceneAsync
            // can find a scene stored in it; unlike GetAssetBundle, the path is not lowercased
            // here.
            LoadAssetBundle(path, true);
            AsyncOperation operation = SceneManager.LoadSceneAsync(sname);
            return operation;
        }
        //从本地获取资源
        public string LoadResourceConfig(string abname, string sname) {
            // Reads the TextAsset sname from the bundle when its file is in DataPath; otherwise it
            // loads the TextAsset at path abname from Resources. The text is copied out and the
            // asset released. An empty string with a logged error means neither source had the
            // asset.
            TextAsset textAsset = null;
            string temp = (abname + AppConst.ExtName).ToLower();
            if (ResManager.ExistABinCache(temp)) {
                // Not cached, and unloaded right after, because only the text is kept; a bundle
                // the cache already holds stays loaded.
                AssetBundle tab = GetAssetBundle(abname, false);
                textAsset = tab.LoadAsset<TextAsset>(sname);
                if (ExistAssetBundle(temp) == null) tab.Unload(false);
            } else {
                textAsset = ResManager.loadFromResources<TextAsset>(abname);
            }
            if (textAsset != null) {
                string data = textAsset.text;
                Resources.UnloadAsset(textAsset);
                textAsset = null;
                return data;
            } else {
                Util.LogError("加载配置文件失败:>" + sname);
            }
            return string.Empty;
        }

        public AudioClip LoadResourceMusic(string abname, string sname) {
            AudioClip audio = null;
            string temp = (abname + AppConst.ExtName).ToLower();
            // Here the bundle is cached and stays loaded, unlike in LoadResourceConfig; the result
            // is null when the Resources fallback finds nothing.
            if (ResManager.ExistABinCache(temp)) {
                AssetBundle tab = GetAssetBundle(abname);
                audio = tab.LoadAsset<AudioClip>(sname);
            } else {
                audio = ResManager.loadFromResources<AudioClip>(abname);
            }
            return audio;
        }


        //从本地加载prefab
        public GameObject LoadResourcePrefab(string abname, string sname) {
            GameObject item = null;
            string temp = (abname + AppConst.ExtName).ToLower();
            if (ResManager.ExistABinCache(temp)) {
                AssetBundle tab = GetAssetBundle(abname);
                item = GameObject.Instantiate(tab.LoadAsset<GameObject>(sname));
            } else {
                GameObject prefab = ResManager.loadFromResources<GameObject>(abname);
                if (prefab != null) item = GameObject.Instantiate(prefab);
            }
            // Instances are renamed to sname, which drops the "(Clone)" suffix that Instantiate
            // adds.
            if (item != null) {
                item.name = sname;
            }
            return item;
        }

        public void LoadResourcePrefabAsync(string abname, string sname, LuaFunction finishfunc, LuaFunction loadfunc) {
            StartCoroutine(LoadResourceAsync(abname, sname, finishfunc, loadfunc));
        }

        IEnumerator LoadResourceAsync(string abname, string sname, LuaFunction finishfunc, LuaFunction loadfunc) {
            // There are three paths. A cached bundle completes in the first step with no progress
            // calls. An uncached bundle file is read synchronously, loaded asynchronously with
            // loadfunc given the progress each frame, and then cached. Otherwise the Resources
            // asset at abname loads asynchronously in the same way. finishfunc receives a new
            // instance of the prefab.
            string bundlename = (abname + AppConst.ExtName).ToLower();
            if (ExistABinCache(bundlename)) {
                AssetBundle ab = null;
                if (bundles != null && bundles.ContainsKey(bundlename)) {
                    bundles.TryGetValue(bundlename, out ab);
                    if (finishfunc != null) {
                        finishfunc.Call(GameObject.Instantiate(ab.LoadAsset<GameObject>(sname)));
                    }
                } else {
                    string uri = Util.DataPath + bundlename;
                    var stream = File.ReadAllBytes(uri);
                    AssetBundleCreateRequest acreq = AssetBundle.LoadFromMemoryAsync(stream);
                    while (acreq.isDone == false) {
                        if (loadfunc != null) {
                            loadfunc.Call(acreq.progress);
                        }
                        yield return new WaitForEndOfFrame();
                    }
                    ab = acreq.assetBundle;
                    // Another load of the same bundle may have cached it during the yields; a
                    // second load of a loaded bundle gives null, so the cached one is used.
                    if (!bundles.ContainsKey(bundlename)) {
                        bundles.Add(bundlename, ab);
                    } else {
                        ab = bundles[bundlename];
                    }
                    if (finishfunc != null) {
                        finishfunc.Call(GameObject.Instantiate(ab.LoadAsset<GameObject>(sname)));
                    }
                }
            } else {
                ResourceRequest req = Resources.LoadAsync<GameObject>(abname);
                while (req.isDone == false) {
                    if (loadfunc != null) {
                        loadfunc.Call(req.progress);
                    }
                    yield return new WaitForEndOfFrame();
                }
                if (finishfunc != null) {
                    finishfunc.Call(GameObject.Instantiate(req.asset));
                }
            }
        }

        //从本地临时路径中获取图片文件
        public IEnumerator DownloadImgFile(string imgpath, Action<WWW> finishFun) {
            string path = "file://" + Util.DataPath + imgpath;
            WWW download = new WWW(path);
            yield return download;
            // The callback runs before Dispose, so anything it needs from the WWW object, such as
            // its texture or bytes, must be taken inside the callback.
            if (finishFun != null) {
                finishFun(download);
            }
            download.Dispose();
        }


        //直接读取本地临时文件中的图片
        public Texture ReadyImgFromLocalFile(string imgpath) {
            string path = Util.DataPath + imgpath;
            byte[] imageBytes = System.IO.File.ReadAllBytes(path);
            // The 1x1 size is a placeholder that LoadImage replaces with the decoded image's size;
            // a missing file makes ReadAllBytes throw.
            Texture2D img = new Texture2D(1, 1);
            img.LoadImage(imageBytes);
            return img;
        }

        public void StartLoadLoadingScene() {
            StartCoroutine(LoadLoadingScene());
        }

        public IEnumerator LoadLoadingScene() {
            AsyncOperation ao = SceneManager.LoadSceneAsync("LoadingScene");
            yield return ao;
            // Once the loading scene is loaded, the listed managers are removed from the facade
            // and this object is destroyed at once, which runs OnDestroy and unloads every cached
            // bundle.
            if (ao.isDone) {
                facade.RemoveManager("LuaScriptMgr");
                facade.RemoveManager("PanelManager");
                facade.RemoveManager("MusicManager");
                facade.RemoveManager("TimeManager");
                facade.RemoveManager("NetworkManager");
                facade.RemoveManager("ResourceManager");
                facade.RemoveManager("ThreadManager");
                facade.RemoveManager("ShareSDK");
                facade.RemoveManager("PlatformSDKManager");
                facade.RemoveManager("GameManager");

                GameObject.DestroyImmediate(this.gameObject);
                ao.allowSceneActivation = true;
            }
        }
        //********************************************************************
        //是否需要下载零散语音包
        public bool NeedDownSoundPart() {
            bool isNeedDown = false;
            // The storySoundVersion file in DataPath marks a finished sound pack.
            // OnDownloadStorySoundVersionFile writes it last, so until then this returns true
            // whenever the build uses part sound packs.
            if (AppConst.IsBuildStorySoundPart && !Util.IsExistFileFromLocal(Util.DataPath + (AppConst.storySoundVersion))) {
                isNeedDown = true;
            }
            return isNeedDown;
        }

        public void DownloadStorySoundPartZip() {
            string pFile = Util.DataPath + AppConst.storySoundDir + "/" + AppConst.partSoundZipFile;
            // The zip is deleted only after unpacking completes, so a zip found here is unpacked
            // again without downloading.
            if (Util.IsExistFileFromLocal(pFile)) {
                //已经存在直接解压
                decompressZipFile();
            } else {
                //不存在开始下载
                string dlUrl = AppConst.ResUrl + AppConst.partSoundZipFile;
                // The download goes to AppConst.downloadTempFile; its callback only sets isDownOk,
                // and Update does the rest.
                dlThread = new HttpDownLoad();
                dlThread.DownLoad(dlUrl, Util.DataPath, AppConst.downloadTempFile, StorySoundPartZipDownLoadOk, System.Threading.ThreadPriority.Normal);
                isDownIng = true;
            }
        }

        void StorySoundPartZipDownLoadOk() {
            isDownOk = true;
        }

        void DownLoadPartSoundZipOver() {
            // Runs from Update once the download is done. It moves the temp file into the sound
            // directory, creating the directory if needed, then starts unpacking.
            string sourceFile = Util.DataPath + AppConst.downloadTempFile;
            string targetFile = Util.DataPath + AppConst.storySoundDir + "/" + AppConst.partSoundZipFile;
            string targetPath = Path.GetDirectoryName(targetFile);
            if (!Directory.Exists(targetPath)) {
                Directory.CreateDirectory(targetPath);
            }
            FileInfo file = new FileInfo(sourceFile);
            file.MoveTo(targetFile);
            File.Delete(sourceFile);
            //下载完成开始解压
            decompressZipFile();
        }


        void decompressZipFile() {
            zipSourcePath = Util.DataPath + AppConst.storySoundDir + "/" + AppConst.partSoundZipFile;
            zipTargetPath = Util.DataPath + AppConst.storySoundDir + "/";

            decompressThread = new Thread(threadToDecompressZip);
            decompressThread.Start();
        }

        void threadToDecompressZip() {
            // isDecompress is set on the new thread, so Update starts reporting stage 2 only once
            // that thread is running.
            isDecompress = true;
            CodeProgress vShowProgress = new CodeProgress(setZipProgressPercent);
            UPKExtra.ExtraUPK(zipSourcePath, zipTargetPath, vShowProgress);
        }

        void setZipProgressPercent(long fileSize, long processSize) {
            // Example: 512 of 2048 bytes gives 0.25. A fileSize of 0 gives Infinity, or NaN when
            // processSize is also 0.
            decompressPercent = (float)processSize / (float)fileSize;
        }

        void decompressZipFileOk() {
            // Runs from Update after the fraction reaches 1. The zip is deleted only at this
            // point, after unpacking, and the version file download follows.
            if (decompressThread != null) {
                decompressThread.Abort();
            }
            zipSourcePath = null;
            zipTargetPath = null;
            //解压完删除Zip文件
            string pFile = Util.DataPath + AppConst.storySoundDir + "/" + AppConst.partSoundZipFile;
            if (File.Exists(pFile)) {
                File.Delete(pFile);
            }
            //加载下载最新的版本号文件
            StartCoroutine(OnDownloadStorySoundVersionFile());
        }

        IEnumerator OnDownloadStorySoundVersionFile() {
            // The timestamp query makes each request URL unique, so an HTTP cache cannot answer
            // with an older version file.
            string vurl = AppConst.ResUrl + AppConst.storySoundVersion + "?v=" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
            WWW www = new WWW(vurl);
            yield return www;
            // On error no version file is written, so NeedDownSoundPart still returns true next
            // time; MainCtrl is notified in both outcomes.
            if (www.error != null) {
                Util.LogError(vurl + ">>文件下载失败：" + www.error);
                www.Dispose();
                Util.CallMethod("MainCtrl", "DoHandlePartSoundOver");
                yield break;
            }
            string versionStr = www.text;
            www.Dispose();
            if (!versionStr.Equals(string.Empty)) {
                File.WriteAllText(Util.DataPath + AppConst.storySoundVersion, versionStr);
            }
            Util.CallMethod("MainCtrl", "DoHandlePartSoundOver");
        }
        //获取文件总大小
        public long GetDownloadFileLength(string url) {
            long len = 0;
            // Sends a HEAD request and blocks until the reply. Any exception is logged and gives
            // 0, and ContentLength is -1 when the server sends no length.
            try {
                HttpWebRequest HttpWReq = WebRequest.Create(url) as HttpWebRequest;
                HttpWReq.Method = "HEAD";
                HttpWebResponse HttpWResp = HttpWReq.GetResponse() as HttpWebResponse;
                len = HttpWResp.ContentLength;
                HttpWResp.Close();
            } catch (Exception) {
                Util.LogError("获取下载文件的大小失败>>>");
            }
            return len;
        }

        public void ClearAssetBundleWithName(string abname) {
            // Normalizes the name the same way GetAssetBundle does. Unload(true) also destroys
            // objects loaded from the bundle, and names not in the cache are ignored.
            abname = abname.ToLower();
            if (!abname.EndsWith(AppConst.ExtName)) {
                abname += AppConst.ExtName;
            }
            AssetBundle bundle = null;
            if (bundles.ContainsKey(abname)) {
                bundles.TryGetValue(abname, out bundle);
                bundle.Unload(true);
                bundles.Remove(abname);
                bundle = null;
            }
        }

        void OnDestroy() {
            if (dlThread != null) {
                dlThread.Close();
            }

            if (assetbundle != null) {
                assetbundle.Unload(true);
            }
            if (manifest != null) {
                manifest = null;
            }
            if (bundles != null && bundles.Count > 0) {
                foreach (KeyValuePair<string, AssetBundle> kv in bundles) {
                    kv.Value.Unload(true);
                }
                bundles = null;
            }
            Util.Log("~ResourceManager was destroy!");
        }
    }
}
