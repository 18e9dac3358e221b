/*
 * Bridges a Unity GameObject to Lua: lifecycle and NGUI input events are forwarded to Lua
 * functions, and Lua calls the loaders here to fetch textures, animator controllers, materials and
 * prefabs. Each loader tries sources in a fixed order: an external image file (textures only),
 * then an asset bundle that ResManager reports as cached, then Unity's Resources folder. What it
 * loads is remembered in per-component tables keyed by abname. Event handlers live in a third
 * table keyed by event kind plus the target's hash code, so each kind holds one Lua function per
 * object. OnDestroy walks all three tables to release bundles, unload Resources assets and dispose
 * the Lua functions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SimpleFramework {
    public class LuaBehaviour : View {
        /// <summary>
        /// Shared by every instance; while it is false, CallMethod skips Lua entirely and Start
        /// does not publish transform and gameObject.
        /// </summary>
        protected static bool initialize = false;
        /// <summary>
        /// Bundles this component obtained, keyed by abname exactly as passed in (not lowercased);
        /// OnDestroy hands each key to ResManager.ClearAssetBundleWithName.
        /// </summary>
        private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// Lua callbacks keyed by event kind plus hash code, such as "Click" followed by the
        /// target's hash; holding them here lets the Remove methods and ClearEvent dispose them.
        /// </summary>
        private Dictionary<string, LuaInterface.LuaFunction> buttons = new Dictionary<string, LuaInterface.LuaFunction>();

        /// <summary>
        /// Assets loaded from Resources, keyed by abname, so a repeated request reuses the same
        /// object; OnDestroy unloads each entry with Resources.UnloadAsset.
        /// </summary>
        private Hashtable dataObjs = new Hashtable();
 
        protected void Awake() {
            // The GameObject is passed as an argument because the transform and gameObject fields
            // are published to Lua only later, in Start.
            CallMethod("Awake", gameObject);
        }

       
        protected void Start() {
            if (LuaManager != null && initialize) {
                LuaInterface.LuaState lua = LuaManager.lua;
                // Keys are built from the object's name, so a GameObject named "LoginPanel" gets
                // "LoginPanel.transform"; setting them before the Lua Start call lets that
                // function use them.
                lua[name + ".transform"] = transform;
                lua[name + ".gameObject"] = gameObject;
            }
            CallMethod("Start");
        }
        protected void OnClick() {
            CallMethod("OnClick");
        }
        /// <summary>
        /// Calls the same Lua OnClick as the parameterless version, but passes the clicked object
        /// as its argument.
        /// </summary>
        protected void OnClickEvent(GameObject go) {
            CallMethod("OnClick", go);
        }

        /// <summary>
        /// ab加载结束回调
        /// </summary>
        /// <param name="abName"></param>
        /// <param name="bundle"></param>
        public void OnInit(string abName, AssetBundle bundle)
        {
            // The first bundle registered under a name wins; a later bundle with the same abname
            // is ignored.
            if (bundles != null && !bundles.ContainsKey(abName))
            {
                bundles.Add(abName, bundle);
            }
        }


        /// <summary>
        /// 加载纹理图片
        /// isdel 是否清理掉
        /// </summary>
        /// <param name="abname"></param>
        /// <param name="assetname"></param>
        /// <returns></returns>
        public Texture LoadTextureAsset(string abname, string assetname) {
            // Defaults isdel to true, so the result is recorded in this component's tables and
            // released when the component is destroyed.
            return LoadTextureAsset(abname, assetname, true);
        }

        public Texture LoadTextureAsset(string abname, string assetname,bool isdel)
        {
            Texture reitem = null;
            // A non-null result is the path of an external image, which takes priority over every
            // packed source.
            string eimg = ResManager.HasExternalImg(abname);

            if (null != eimg)//外部文件优先
            {
                reitem = ResManager.ReadyImgFromLocalFile(eimg);
                return reitem;
            }
            // Example: abname "UI/Hero" gives "ui/hero.unity3d"; only this lowercased file name is
            // used for the cache check, while the tables use abname unchanged.
            string bundlename = abname + AppConst.ExtName;
            bundlename = bundlename.ToLower();
            if (ResManager.ExistABinCache(bundlename))
            {
                AssetBundle ab = null;

                if (bundles != null && bundles.ContainsKey(abname))
                {
                    bundles.TryGetValue(abname, out ab);
                }
                else
                {
                    // With isdel false, the bundle is used for this call without being recorded,
                    // so OnDestroy will not pass its name to ResManager.
                    ab = ResManager.GetAssetBundle(abname, true);
                    if (!bundles.ContainsKey(abname) && isdel == true)
                    {
                        bundles.Add(abname, ab);
                    }
                }
                // Inside a bundle, assetname chooses which texture to load.
                reitem=ab.LoadAsset<Texture>(assetname);
            }
            else
            {
                if (dataObjs.ContainsKey(abname))
                {
                    reitem = dataObjs[abname] as Texture;
                }
                else
                {
                    // The Resources path looks the texture up by abname alone, ignoring assetname;
                    // with isdel false the texture is not added to dataObjs and is therefore not
                    // unloaded on destroy.
                    reitem = ResManager.loadFromResources<Texture>(abname);
                    if (isdel == true)
                    {
                        dataObjs.Add(abname, reitem);
                    }
                }
            }
            return reitem;
        }

        /// <summary>
        /// 异步加载纹理图片
        /// </summary>
        /// <param name="abname"></param>
        /// <param name="sname"></param>
        /// <param name="finishfunc"></param>
        /// <param name="loadfunc"></param>
        /// <returns></returns>
        public void LoadTextureAsync(string abname, string sname, LuaInterface.LuaFunction finishfunc, LuaInterface.LuaFunction loadfunc)
        {
            // Returns at once; the texture arrives later through finishfunc, and loadfunc, when
            // given, receives the load progress about once per frame.
            StartCoroutine(LoadTextureResourceAsync(abname, sname, finishfunc, loadfunc));
        }
		
		 IEnumerator LoadTextureResourceAsync(string abname, string sname, LuaInterface.LuaFunction finishfunc, LuaInterface.LuaFunction loadfunc) {	
			string bundlename=abname+ AppConst.ExtName;
			bundlename=bundlename.ToLower();
			// Full path of the bundle file, which is read whole into memory further down when
			// ResManager holds no loaded copy.
			string uri=Util.DataPath+bundlename;
			string eimg=ResManager.HasExternalImg(abname);
			 if (null != eimg)//外部文件优先
			 {
                 // The download runs as its own coroutine and calls finishfunc with the downloaded
                 // texture; yield break ends this coroutine without waiting for it.
                 StartCoroutine(ResManager.DownloadImgFile(eimg, (www) => { 
                     if (finishfunc != null)  finishfunc.Call(www.texture); }));
				 yield break;
			 }
			 if (ResManager.ExistABinCache(bundlename)) 
			 {
				AssetBundle ab=null;				
				if (bundles!=null && bundles.ContainsKey(abname)) {
					bundles.TryGetValue(abname,out ab) ;
					if (finishfunc!=null) finishfunc.Call(ab.LoadAsset<Texture>(sname));
				}else{
					// A bundle that ResManager already holds is used directly and is not added to
					// bundles, so this component does not release it.
					ab = ResManager.ExistAssetBundle(bundlename);
					
					if(ab == null)
					{
						// The file is read synchronously; only the decoding step that follows is
						// asynchronous and reports progress.
						byte[] stream = System.IO.File.ReadAllBytes(uri);
						AssetBundleCreateRequest acreq =    AssetBundle.LoadFromMemoryAsync(stream);
						// Each pass reports progress to loadfunc and then waits for the end of the
						// frame, so loadfunc is called about once per frame until isDone.
						while (! acreq.isDone) {
                            if (loadfunc!=null) loadfunc.Call(acreq.progress);
				            yield return new WaitForEndOfFrame ();
				        }				    
						ab=acreq.assetBundle;
						// Re-checked because another coroutine for the same name may have added it
						// during the yields; that bundle is then used, as a second load of a loaded
						// bundle gives null.
						if (!bundles.ContainsKey(abname)) {
							bundles.Add(abname,ab);
						} else {
							ab = bundles[abname];
						}
						// Hands the bundle to ResManager under its lowercased file name, not under
						// abname.
						ResManager.SaveAssetBundle (bundlename,ab,true);
						if (finishfunc!=null) finishfunc.Call(ab.LoadAsset<Texture>(sname));
					}else{
						if (finishfunc!=null) finishfunc.Call(ab.LoadAsset<Texture>(sname));	
					}
				}					
			} else {
                Texture item = null;
				if (dataObjs.ContainsKey(abname) )
				{
                    item=dataObjs[abname] as Texture;
					if (finishfunc!=null) finishfunc.Call(item);
				}else{
				    // Unlike LoadTextureAsset, this path always caches its result in dataObjs,
				    // since the coroutine has no isdel option.
				    ResourceRequest req = Resources.LoadAsync<Texture>(abname); 
					while (! req.isDone) {
                        if (loadfunc!=null) loadfunc.Call(req.progress);
						yield return new WaitForEndOfFrame ();
					}			
                    item= req.asset as Texture;
					// Checked again after the yields because another call for the same abname may
					// have stored the texture meanwhile; Hashtable.Add throws on a duplicate key.
					if (!dataObjs.ContainsKey(abname)) {
						dataObjs.Add(abname,item);
					}
					if (finishfunc!=null) finishfunc.Call(item);
				}
			}	
		}


        /// <summary>
        /// 加载动画控制器
        /// </summary>
        /// <param name="abname"></param>
        /// <param name="sname"></param>
		public RuntimeAnimatorController LoadResourceController(string abname, string sname) {
            RuntimeAnimatorController item = null;
			string bundlename=abname+ AppConst.ExtName;
			bundlename=bundlename.ToLower();
			
			// Uses the same source order as LoadTextureAsset without the external-image step, and
			// always records what it finds, so results stay in this component's tables until
			// OnDestroy.
			if (ResManager.ExistABinCache(bundlename)) 
			{
				AssetBundle ab=null;
				if (bundles!=null && bundles.ContainsKey(abname)) {
					bundles.TryGetValue(abname,out ab) ;
				}else{
					ab = ResManager.GetAssetBundle(abname,true);
					if (!bundles.ContainsKey(abname)) {
						bundles.Add(abname,ab);
					}
				}
                item = ab.LoadAsset<RuntimeAnimatorController>(sname);
			} else {
				if (dataObjs.ContainsKey(abname) )
				{
                    item = dataObjs[abname] as RuntimeAnimatorController;
				}else{
                    // Loaded by abname only; sname matters just inside bundles.
                    item = ResManager.loadFromResources<RuntimeAnimatorController>(abname);
					dataObjs.Add(abname,item);
				}
			}	
			return item;
		}
		
       /// <summary>
       /// 加载材质
       /// </summary>
       /// <param name="abname"></param>
       /// <param name="sname"></param>
        public Material LoadResourceMatarial(string abname, string sname) {
            Material  item = null;
			string bundlename=abname+ AppConst.ExtName;
			bundlename=bundlename.ToLower();
			
			if (ResManager.ExistABinCache(bundlename)) 
			{
				AssetBundle ab=null;
				if (bundles!=null && bundles.ContainsKey(abname)) {
					bundles.TryGetValue(abname,out ab) ;
				}else{
					ab = ResManager.GetAssetBundle(abname,true);
					if (!bundles.ContainsKey(abname)) {
						bundles.Add(abname,ab);
					}
				}
				item = ab.LoadAsset<Material>(sname);			
			} else {
				if (dataObjs.ContainsKey(abname) )
				{
                    item = dataObjs[abname] as Material;
				}else{
                    // Cached under abname, so a later call with the same abname but a different
                    // sname returns this same material.
                    item = ResManager.loadFromResources<Material>(abname);
					dataObjs.Add(abname,item);
				}
			}	
			return item;
		}
		
        /// <summary>
        /// 加载预置物
        /// </summary>
        /// <param name="abname"></param>
        /// <param name="sname"></param>
		public GameObject LoadResourcePrefab(string abname, string sname) {
            GameObject item = null;
			string bundlename=abname+ AppConst.ExtName;
			bundlename=bundlename.ToLower();
			
			if (ResManager.ExistABinCache(bundlename)) 
			{
				AssetBundle ab=null;
				if (bundles!=null && bundles.ContainsKey(abname)) {
					bundles.TryGetValue(abname,out ab) ;
				}else{
					ab = ResManager.GetAssetBundle(abname,true);
					if (!bundles.ContainsKey(abname)) {
						bundles.Add(abname,ab);
					}
				}
				// Each call instantiates a fresh copy; the bundle is recorded, but neither the
				// prefab asset nor the clone is.
				item = Instantiate(ab.LoadAsset<GameObject>(sname));		
			} else {
				
				// Prefabs from Resources are not stored in dataObjs, so OnDestroy does not unload
				// them.
				item = Instantiate(ResManager.loadFromResources<GameObject>(abname));				
			}	
			// Renaming to sname replaces the "(Clone)" suffix Unity adds to instantiated objects.
			if (item!=null) { item.name=sname;}
			return item;
		}

        /// <summary>
        /// 异步加载资源--资源加载1个帧后下一帧才开始加载  通过此方式解决该问题
        /// </summary>
        /// <param name="abname"></param>
        /// <param name="sname"></param>
        /// <param name="finishfunc"></param>
        /// <param name="loadfunc"></param>
        public void LoadResourcePrefabAsync(string abname, string sname, LuaInterface.LuaFunction finishfunc, LuaInterface.LuaFunction loadfunc) {
			// Each finishfunc call receives a new instance rather than the prefab asset itself.
			StartCoroutine(LoadResourceAsync(abname, sname,finishfunc,loadfunc));
		}
		
		IEnumerator LoadResourceAsync(string abname, string sname, LuaInterface.LuaFunction finishfunc, LuaInterface.LuaFunction loadfunc) {	
			string bundlename=abname+ AppConst.ExtName;
			bundlename=bundlename.ToLower();
			string uri=Util.DataPath+bundlename;
			 if (ResManager.ExistABinCache(bundlename)) 
			 {
				AssetBundle ab=null;				
				if (bundles!=null && bundles.ContainsKey(abname)) {
					bundles.TryGetValue(abname,out ab) ;
					if (finishfunc!=null) finishfunc.Call(Instantiate(ab.LoadAsset<GameObject>(sname)));
				}else{
					ab = ResManager.ExistAssetBundle(bundlename);
					
					if(ab == null)
					{
						byte[] stream = System.IO.File.ReadAllBytes(uri);
						AssetBundleCreateRequest acreq =   AssetBundle.LoadFromMemoryAsync(stream);
						while (! acreq.isDone) {
                            if (loadfunc != null) loadfunc.Call(acreq.progress);
				            yield return new WaitForEndOfFrame ();
				        }				    
						ab=acreq.assetBundle;
						// Same re-check after the yields as in LoadTextureResourceAsync: a bundle
						// stored by an overlapping call is reused.
						if (!bundles.ContainsKey(abname)) {
							bundles.Add(abname,ab);
						} else {
							ab = bundles[abname];
						}
						ResManager.SaveAssetBundle (bundlename,ab,true);
						if (finishfunc!=null) finishfunc.Call(Instantiate(ab.LoadAsset<GameObject>(sname)));
					}else{
						if (finishfunc!=null) finishfunc.Call(Instantiate(ab.LoadAsset<GameObject>(sname)));	
					}
				}					
			} else {
				// Results from Resources are not cached here, unlike in the texture coroutine, and
				// this clone is not renamed to sname, so it keeps Unity's default name.
				ResourceRequest req = Resources.LoadAsync<GameObject>(abname); 
				while (! req.isDone) {
                    if (loadfunc != null) loadfunc.Call(req.progress);
					yield return new WaitForEndOfFrame ();
				} 
				if (finishfunc!=null) finishfunc.Call(Instantiate(req.asset));
			}			
		}


        public void AddDragStartEvent(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            // Null targets or functions are ignored; removing first keeps at most one drag-start
            // function per object and disposes the one being replaced.
            if (go == null || luafunc == null) return;
            RemoveDragStartEvent(go);
            // Example key: a target whose hash code is 1234 is stored as "DragStart1234"; the
            // Remove method rebuilds the same string to find it.
            buttons.Add("DragStart" + go.GetHashCode(), luafunc);
            // Assigning with = replaces any handler already on onDragStart instead of adding to
            // it; the closure hands Lua the captured go.
            UIEventListener.Get(go).onDragStart = delegate(GameObject o) {
                luafunc.Call(go);
            };
        }
        public void RemoveDragStartEvent(GameObject go)
        {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("DragStart" + go.GetHashCode(), out luafunc))
            {
                // The listener is cleared before the function is disposed, so no later drag event
                // can reach a disposed function.
                UIEventListener.Get(go).onDragStart = null;
                buttons.Remove("DragStart" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }

        }


        public void AddDragEndEvent(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            RemovDragEndEvent(go);
            buttons.Add("DragEnd" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onDragEnd = delegate(GameObject o) {
                luafunc.Call(go);
            };
        }
        public void RemovDragEndEvent(GameObject go)
        {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("DragEnd" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onDragEnd = null;
                buttons.Remove("DragEnd" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }

        public void AddDragEvent(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            RemoveDragEvent(go);
            buttons.Add("Drag" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onDrag = delegate(GameObject o, Vector2 pos)
            {
                // Lua receives the object together with the Vector2 that NGUI supplies with the
                // drag.
                luafunc.Call(go, pos);
            };
        }
        public void RemoveDragEvent(GameObject go)
        {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("Drag" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onDrag = null;
                buttons.Remove("Drag" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }


        public void AddTouchEvent(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            RemoveTouchEvent(go);
            buttons.Add("Touch" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onPress = delegate(GameObject o, bool res)
            {
                // The bool that onPress supplies reaches Lua as the second argument.
                luafunc.Call(go, res);
            };
        }
        public void RemoveTouchEvent(GameObject go)
        {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("Touch" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onPress = null;
                buttons.Remove("Touch" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }

        /// <summary>
        /// The click sound plays only when clickMusic is true, with eftpath passed to GameManager's
        /// PlayClickSound, and it plays before the Lua function runs.
        /// </summary>
        public void AddClick(GameObject go, LuaInterface.LuaFunction luafunc,bool clickMusic,string eftpath)
        {
            if (go == null || luafunc == null) return;
            RemoveClick(go);
            buttons.Add("Click" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onClick = delegate(GameObject o)
            {
                if (clickMusic)
                {
                    Util.CallMethod("GameManager", "PlayClickSound", eftpath);
                }
                luafunc.Call(go);
            };
        }
        /// <summary>
        /// This overload always plays the click sound, and passes no path.
        /// </summary>
        public void AddClick(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            RemoveClick(go);
            buttons.Add("Click" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onClick = delegate(GameObject o)
            {
                Util.CallMethod("GameManager", "PlayClickSound");
                luafunc.Call(go);
            };
        }
        public void RemoveClick(GameObject go) {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("Click" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onClick = null;
                buttons.Remove("Click" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }


        public void AddDragOverEvent(GameObject go, LuaInterface.LuaFunction luafunc)
        {
            if (go == null || luafunc == null) return;
            RemoveDragOverEvent(go);
            buttons.Add("DragOver" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onDragOver = delegate(GameObject o) {
                luafunc.Call(go);
            };
        }
        public void RemoveDragOverEvent(GameObject go) {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;

            if (buttons.TryGetValue("DragOver" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onDragOver = null;
                buttons.Remove("DragOver" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }

        public void AddDragOutEvent(GameObject go, LuaInterface.LuaFunction luafunc) {
            if (go == null || luafunc == null) return;
            RemoveDragOutEvent(go);
            buttons.Add("DragOut" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onDragOut = delegate(GameObject o)
            {
                luafunc.Call(go);
            };
        }
        public void RemoveDragOutEvent(GameObject go) {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            if (buttons.TryGetValue("DragOut" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onDragOut = null;
                buttons.Remove("DragOut" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }

        public void AddHoverEvent(GameObject go, LuaInterface.LuaFunction luafunc) {
            if (go == null || luafunc == null) return;
            RemoveHoverEvent(go);
            buttons.Add("Hover" + go.GetHashCode(), luafunc);
            UIEventListener.Get(go).onHover = delegate(GameObject o, bool state) { 
                luafunc.Call(go, state); 
            };
        }
        public void RemoveHoverEvent(GameObject go) {
            if (go == null) return;
            LuaInterface.LuaFunction luafunc = null;
            
            if (buttons.TryGetValue("Hover" + go.GetHashCode(), out luafunc))
            {
                UIEventListener.Get(go).onHover = null;
                buttons.Remove("Hover" + go.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }


        /// <summary>
        /// Keyed by the scroll view's hash code; the callback hands the scroll view itself to Lua.
        /// </summary>
        public void AddSVStopedMoving(UIScrollView sv, LuaInterface.LuaFunction luafunc) {
            if (sv == null || luafunc == null) return;
            RemoveSVStopedMoving(sv);
            buttons.Add("StopedMoving" + sv.GetHashCode(), luafunc);
            // Assignment replaces any other onStoppedMoving handler on this scroll view.
            sv.onStoppedMoving = () =>
            {
                luafunc.Call(sv);
            };
        }
        public void RemoveSVStopedMoving(UIScrollView sv) {
            if (sv == null) return;
            LuaInterface.LuaFunction luafunc = null;
            
            if (buttons.TryGetValue("StopedMoving" + sv.GetHashCode(), out luafunc))
            {
                sv.onStoppedMoving = null;
                buttons.Remove("StopedMoving" + sv.GetHashCode());
                luafunc.Dispose();
                luafunc = null;
            }
        }
        
        /// <summary>
        /// Unity calls this on pause and on resume; the flag is forwarded unchanged to the Lua
        /// OnApplicationPause.
        /// </summary>
        void OnApplicationPause(bool pause) 
        {
            CallMethod("OnApplicationPause",pause);
        }
        public void ClearEvent()
        {
            // Disposes every stored function; a second call finds the table gone and does nothing.
            if (buttons == null) return;
            // Only the Lua functions are disposed; the delegates already assigned on the listeners
            // and on scroll views stay in place.
            foreach (KeyValuePair<string, LuaInterface.LuaFunction> kv in buttons) {
                if (kv.Value != null) kv.Value.Dispose();
            }
            buttons.Clear();
            buttons = null;
        }

        protected object[] CallMethod(string func, params object[] args) {
            // Returns null without touching Lua until initialize is true, which makes Awake,
            // Start, OnClick and OnApplicationPause do nothing before then.
            if (!initialize) return null;
            return Util.CallMethod(name, func, args);
        }


        ///<summary>注销回调</summary>
        protected void OnDestroy() {
            // Releases each bundle through ResManager by the abname key it was recorded under.
            if (bundles != null && bundles.Count > 0) {
                foreach (KeyValuePair<string, AssetBundle> kv in bundles) {
                    ResManager.ClearAssetBundleWithName(kv.Key);
                }
                bundles.Clear();
                bundles = null;
            }
            if (dataObjs != null && dataObjs.Count > 0) {
                foreach (DictionaryEntry kv in dataObjs) {
					
					// Unloads each asset this component loaded from Resources and kept in
					// dataObjs.
					Resources.UnloadAsset(kv.Value as UnityEngine.Object);
                }
                dataObjs.Clear();
                dataObjs = null;
            }
            LuaManager = null;
            // The steps run in a fixed order: bundles are released, Resources assets unloaded and
            // LuaManager dropped before the event functions are disposed, and Util.ClearMemory
            // runs last.
            ClearEvent();
            Util.ClearMemory();
            Util.Log("LuaBehaviour~" + name + " was destroy!");
        }
    }

}
