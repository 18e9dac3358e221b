/*
 * Holds program-wide settings: compile-time constants for modes, frame rate, sizes, naming and
 * file names, plus static fields for language, platform, versions, server endpoints and the
 * logged-in user and role, which other code reads and overwrites at run time. The helper methods
 * turn the language and platform enum fields into names and numbers, and map the running Unity
 * platform to a folder name. Because the mutable fields are static, every reader sees the latest
 * assignment. Values such as versions and role data are therefore meaningful only after whatever
 * sets them has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SimpleFramework {
    public class AppConst {
        public const bool DebugMode = false;                        //调试模式-用于内部测试
        public const bool DemoMode = false;                            //Demo模式-不允许外部资源更新(优先取本地)
        /// <summary>
        /// Static and mutable, so one value is shared by all code in the process, and it starts
        /// false on every launch.
        /// </summary>
        public static bool HasExternalResource = false;                //是否已经比对过了（外包资源） 主要用来区分一次比对
        public static bool IsBuildStorySoundPart = true;               //是否创建剧情语音分段 
        /// <summary>
        /// Read by GetLanguageTypeName and GetLanguageTypeValue, so assigning a new language
        /// changes what both return.
        /// </summary>
        public static LanguageType Lang = LanguageType.cn;             //系统语言环境

        /// <summary>
        /// Read by GetUserPlatformName and GetUserPlatformValue, so assigning a new platform
        /// changes what both return.
        /// </summary>
        public static UserPlatformType UserPlatform = UserPlatformType.pelnelor;      //游戏平台
        public static int UserSourceId=0;	   // 玩家渠道(0敬请期待)		    
        public static string UserDeviceUniqueId=string.Empty;     ///(用户手机惟一设备码) 
        public static string UserDeviceName = string.Empty;       //用户手机设备名称
        public static string UserAccountId = string.Empty;        //SDK账号
        public static string UserLoginTime = string.Empty;        //SDK登陆时间
        public static string UserLoginSign = string.Empty;        //SDK登陆签名
                                
        public static float GameScale = 1f;				    //游戏视图缩放比例	
        

        public static string GameProductName = string.Empty;          ///游戏名称
        public static string ApkCode = "1";                           ///APK 版本编号
        public static string AppVersion ="1";                         ///(APK 版本号)
        public static string ResVersion = "0";                        ///资源版本号
        public static string StorySoundVersionCode = "0";             ///Story音频版本
        public static string ExternalResouceVersionCode = "0";        ///外部资源版本号(最新按V0.0.0这种方式)
        public static string WebUrl = "http://192.168.0.100/";    ///今日头条聚合SDK更新地址
        public static string ResUrl = "http://192.168.0.100/And/";///资源更新地址
        
        public static string PaySwitch = "1";                         ///（充值开关）0 关闭、1 开启
        public static string ShareSwitch = "1";                       ///（分享开关）0 关闭、1 开启
        public static string PackageUrl = string.Empty;               ///（今日头条下载URl）
        public static long   UserId = 0;                              ///用户ID
        public static string RoleName = string.Empty;                 ///用户角色名
        public static int    ServerId = 101;                          ///当前登录的服务器编号
        public static int SocketPort =3001;                        ///Socket服务器端口
        public static string SocketAddress = "192.168.0.118";       ///Socket服务器地址  独立版    
        public static string RoleLevel="1";                           ///角色等级 独立版
        public static string RoleVipLevel= "0";                       ///角色充值VIP等级
        public static string RoleLeagueName= string.Empty;            ///角色充值公会名称
        public static string RoleCreateTime = string.Empty;           ///角色的创建时间	 



        public const bool ExampleMode = false;                      //例子模式

        public const bool AutoWrapMode = true;                      //启动自动生成Wrap文件
        public const bool UsePbc = false;                           //PBC模式
        public const bool UseLpeg = false;                          //lpeg模式
        public const bool UsePbLua = true;                          //Protobuf-lua-gen模式
        public const bool UseCJson = true;                          //CJson模式
        public const bool UseSproto = false;                        //Sproto模式
        public const bool LuaEncode = true;                         //打包Lua文件时进行编码
        public const int TimerInterval = 1;
        public const int GameFrameRate = 30;                        //游戏帧频
        public const int GameWidth = 1136;
        public const int GameHeight = 640;
        public const string AppName = "PelneLor";                    //应用程序名称
        /// <summary>
        /// Built from AppName plus an underscore, so changing AppName changes the prefix as well.
        /// </summary>
        public const string AppPrefix = AppName + "_";              //应用程序前缀
        /// <summary>
        /// Appended to a bundle name to form its file name; LuaBehaviour lowercases the result, so
        /// abname "UI/Hero" becomes "ui/hero.unity3d".
        /// </summary>
        public const string ExtName = ".unity3d";                   //素材扩展名

        //<summary>
        //游戏资源定义的资源包
        //</summary>
        public static List<string> AllResFolder = new List<string> { "animation", "config", "sound", "texture", "preset" };
        public const string SoundBgSwitch = "bgsound";             //背景背景音乐开关
        public const string SoundEffectSwitch = "effectsound";     //背景音效开关

        //各个文件的资源版本号
        public static string sourceVersion = "source_version.txt";      //资源-动画、配置、音频、贴图、预置资源版本号
        /// <summary>
        /// Like the other version file names here, this is a plain file name with no directory
        /// part.
        /// </summary>
        public static string storySoundVersion = "storysound_version.txt"; //剧情语音版本控制
        public static string heroImgVersion = "heroimg_version.txt";    //英雄立绘版本控制

        //资源文件名
        public static string buildsZipFile = "builds.zip";              //资源-更新包zip
        public static string storySoundDir = "sound/story";           //剧情音频的子目录（特殊结构文件存放:）

        //语音分块文件
        public static string partSoundZipFile = "partsound.zip";        // 剧情分块语音包   
        public static string downloadTempFile = "downloading.srt";      //临时下载文件
        public static string resAllZipFile = "resall.zip";            //资源-打包资源文件
        

        /// <summary>
        /// Recomputed on every read from Application.dataPath, which Unity resolves for the running
        /// platform.
        /// </summary>
        public static string LuaBasePath { get { return Application.dataPath + "/uLua/Source/"; } }
        /// <summary>
        /// Nested under LuaBasePath, so moving the base also moves the wrap folder.
        /// </summary>
        public static string LuaWrapPath { get { return LuaBasePath + "LuaWrap/"; } }


        //获取系统平台用户平台名称
        public static string GetUserPlatformName()
        {
            // Returns the enum member name for UserPlatform; for a value with no named member,
            // Enum.GetName gives null.
            return Enum.GetName(typeof(UserPlatformType), UserPlatform);
        }

        public static int GetUserPlatformValue()
        {
            // Parses the name back to the enum and casts it to int, so for any named member the
            // result equals (int)UserPlatform; an unnamed value makes the name null and Enum.Parse
            // throws.
            return (int)Enum.Parse(typeof(UserPlatformType), GetUserPlatformName());
        }

        //获取系统语言国家名称
        public static string GetLanguageTypeName()
        {
            return Enum.GetName(typeof(LanguageType), Lang);
        }

        public static int GetLanguageTypeValue()
        {
            // The same round trip as GetUserPlatformValue, applied to Lang instead of
            // UserPlatform.
            return (int)Enum.Parse(typeof(LanguageType), GetLanguageTypeName());
        }

        /// <summary>
        /// 获取Unity安装平台目录
        /// </summary>
        /// <returns></returns>
        public static string GetPlatformName()
        {
            // Uses the platform the code is running on at the moment; inside the Unity editor the
            // result is null, because no editor value appears among the cases below.
            return GetPlatformForAssetBundles(Application.platform);
        }
        
        private static string GetPlatformForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                    return "iOS";
                case RuntimePlatform.WebGLPlayer:
                    return "WebGL";
                case RuntimePlatform.WindowsPlayer:
                    return "Windows";
                case RuntimePlatform.OSXPlayer:
                    return "OSX";
            }
            // Any platform not matched above, including editor and other player platforms, gets
            // null, so a path built from this result would lack the platform folder.
            return null;
        }
    }
}
