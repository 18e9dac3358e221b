/*
 * Loads UI prefabs from asset bundles and instantiates them. Each method builds a bundle path
 * under "prefabs/com/", "prefabs/other/" or "prefabs/module/" and gets that bundle from
 * ResManager.GetAssetBundle. It then loads the prefab asset, instantiates it and, when asked,
 * attaches a LuaBehaviour initialised with the path and the bundle. The Create methods pass the
 * instance to an optional Lua callback and dispose that callback after one call, and they log the
 * path and create nothing if loading fails. The Get methods return the instance, or on failure an
 * empty GameObject with the requested name.
 */
using System;
using LuaInterface;
using SimpleFramework;
using UnityEngine;

namespace SimpleFramework.Manager
{

    /// <summary>
    /// 界面管理器，初始化UI根节点
    /// </summary>
    public class PanelManager : View
    {

        public GameObject GetUIRoot()
        {
            // GameObject.Find matches only active objects, so the result is null when no active
            // "UIRoot" exists.
            GameObject obj= GameObject.Find("UIRoot");
            return obj;
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        /// <summary>
        /// 创建预设组件在FPCommon包里面
        /// </summary>
        public void CreateComPrefab(string name, LuaFunction func=null,bool hasViewModule=true)
        {
            // The name is used unchanged as both path suffix and asset name, so "a/b" looks for an
            // asset called "a/b", unlike the other loaders, which keep only the last segment.
            string fullPath = "prefabs/com/" + name;
            GameObject itemLoder = null;
            AssetBundle bundle = ResManager.GetAssetBundle(fullPath, true);
            if (bundle != null)
            {
                GameObject prefab = bundle.LoadAsset<GameObject>(name);
                itemLoder = GameObject.Instantiate(prefab);
                // A LuaBehaviour is attached only when hasViewModule is true, and it receives the
                // same path and bundle used for loading.
                if(hasViewModule)
                itemLoder.AddComponent<LuaBehaviour>().OnInit(fullPath, bundle);
                prefab = null;
            }
            if (itemLoder != null)
            {
                itemLoder.name = name;
                if (func != null)
                {
                    // The callback gets the new instance; disposing it right after releases the
                    // Lua function, so one callback serves a single creation.
                    func.Call(itemLoder);
                    func.Dispose();
                }
                func = null;
            }
            else
            {
                // On failure the callback is never called, so Lua gets no signal apart from this
                // log.
                Util.LogError("Not Fund>>>>>" + fullPath);      
            }
        }

        /// <summary>
        ///预设加载完成才会调用
        public GameObject GetOtherPrefab(string name, bool hasViewModule = true)
        {
            string fullPath = "prefabs/other/" + name;
            // Keeps only the last path segment: for "ui/bag/Item" LastIndexOf is 6 and the length
            // is 11, so Substring(7, 4) gives "Item", while fullPath keeps
            // "prefabs/other/ui/bag/Item".
            name = name.Substring(name.LastIndexOf("/") + 1, name.Length - name.LastIndexOf("/") - 1);
            GameObject itemLoder = null;
            AssetBundle bundle = ResManager.GetAssetBundle(fullPath, true);
            if (bundle != null)
            {
              GameObject prefab = bundle.LoadAsset<GameObject>(name);
                if (prefab != null)
                {
                    itemLoder = GameObject.Instantiate(prefab);

                    if (hasViewModule)
                        itemLoder.AddComponent<LuaBehaviour>().OnInit(fullPath, bundle);
                }
                prefab = null;
            }
            if (itemLoder != null)
            {
                itemLoder.name = name;
            }
            else
            {
                // A failed load still returns a named, empty object with no LuaBehaviour, so
                // callers never receive null.
                itemLoder = new GameObject();
                itemLoder.name = name;

                Util.LogError("Not Fund>>>>>" + fullPath);       
            }
            return itemLoder;
        }

        /// <summary>
        /// 预设加载考虑如果是作为组件被其他预设依赖时需要兼容同步加载
        /// </summary>
        public GameObject GetComPrefab(string name, bool hasViewModule = true)
        {
            string fullPath = "prefabs/com/" + name;
            // Same last-segment rule as GetOtherPrefab; only the bundle path changes to
            // "prefabs/com/".
            name = name.Substring(name.LastIndexOf("/") + 1, name.Length - name.LastIndexOf("/") - 1);
            GameObject itemLoder = null;
            AssetBundle bundle = ResManager.GetAssetBundle(fullPath, true);
            if (bundle != null)
            {
                GameObject prefab = bundle.LoadAsset<GameObject>(name);
                if (prefab != null)
                {
                    itemLoder = GameObject.Instantiate(prefab);

                    if (hasViewModule)
                        itemLoder.AddComponent<LuaBehaviour>().OnInit(fullPath, bundle);
                }
                 prefab = null;
            }
            if (itemLoder != null)
            {
                itemLoder.name = name;
            }
            else
            {
                // As in GetOtherPrefab, failure yields an empty placeholder rather than null.
                itemLoder = new GameObject();
                itemLoder.name = name;

                Util.LogError("Not Fund>>>>>" + fullPath);     
            }
            return itemLoder;
        }

        /// <summary>
        ///预设加载完成才会调用
        public void CreateOtherPrefab(string name, LuaFunction func = null, bool hasViewModule = true)
        {
            string fullPath = "prefabs/other/" + name;
            // Same name stripping as GetOtherPrefab, but the result goes to the callback instead
            // of being returned.
            name = name.Substring(name.LastIndexOf("/") + 1, name.Length - name.LastIndexOf("/") - 1);
            GameObject itemLoder = null;
            AssetBundle bundle = ResManager.GetAssetBundle(fullPath, true);
            if (bundle != null)
            {
                GameObject prefab = bundle.LoadAsset<GameObject>(name);
                if (prefab != null)
                {
                    itemLoder = GameObject.Instantiate(prefab);
                    if (hasViewModule)
                        itemLoder.AddComponent<LuaBehaviour>().OnInit(fullPath, bundle);
                }
                prefab = null;
            }
            if (itemLoder != null)
            {
                itemLoder.name = name;
 
                // The callback runs only after a successful instantiate, with the object already
                // renamed to the last segment.
                if (func != null)
                {
                    func.Call(itemLoder);
                    func.Dispose();
                }
                func = null;
 
            }
            else
            {
                Util.LogError("Not Fund>>>>>" +fullPath);   
 
            }
        }

        /// <summary>
        /// 创建模块，这个API主要被lua调用-------模块统一后缀Module，强制后缀Module为了遵循命名规则，在c#里面拼在一起传递给lua
        //为了配置来检查不是所有模块必须这样命名
        /// </summary>
        public void CreateModulePrefab(string name,bool ismodule=true, LuaFunction func = null)
        {
            // "Module" is always appended: "Bag" becomes "BagModule", loaded from
            // "prefabs/module/BagModule", or from "prefabs/com/BagModule" when ismodule is false.
            string nameStr = name + "Module";
            string fullPath  =( ismodule?"prefabs/module/":"prefabs/com/")+ nameStr;
            GameObject itemLoder = null;
            AssetBundle bundle = ResManager.GetAssetBundle(fullPath, true);
            if (bundle != null)
            {
                GameObject prefab = bundle.LoadAsset<GameObject>(nameStr);
                if (prefab != null)
                {
                    itemLoder = GameObject.Instantiate(prefab);
                    // Unlike the other loaders, a LuaBehaviour is always attached here, with no
                    // hasViewModule option.
                    itemLoder.AddComponent<LuaBehaviour>().OnInit(fullPath, bundle);
                }
                prefab = null;
            }
            if (itemLoder != null)
            {
                // The instance is named with the suffix, so it is "BagModule", not "Bag".
                itemLoder.name = nameStr;

                if (func != null)
                {
                    func.Call(itemLoder);
                    func.Dispose();
                }
                func = null;
            }
            else
            {
                // The callback is skipped on failure, and the logged path shows which folder was
                // tried.
                Util.LogError("Not Fund>>>>>" + fullPath);       
            }
        }
    }
}
