/*
 * Plays background music on this object's own AudioSource, item effects on a source assigned from
 * outside, and voice clips on sources the caller passes in. Clips loaded by path through
 * ResManager are cached in a Hashtable keyed by that path, so a repeated request reuses the same
 * clip. Story audio skips this cache, and chat audio is fetched from a URL or a local file by a
 * coroutine. Every playback path except chat audio first checks an on/off switch through
 * Util.GetMusicSwitchStatus. PlayBackSound depends on Start having filled bgSouce.
 */
using System;
using UnityEngine;

namespace SimpleFramework.Manager
{
    /// <summary>
    /// 声音管理，主要是背景音乐
    /// </summary>
    public class MusicManager : View
    {
        /// <summary>
        /// Background source, found or added in Start, so it is null before Start runs.
        /// </summary>
        private AudioSource bgSouce;
        /// <summary>
        /// Stays null until SetEffectAudioSource is called, and PlayEffectSound plays nothing while
        /// it is null.
        /// </summary>
        private AudioSource eftSouce;
        /// <summary>
        /// Maps a resource path to its AudioClip; only Add fills it and nothing here removes
        /// entries.
        /// </summary>
        System.Collections.Hashtable sounds = new System.Collections.Hashtable();

        void Start()
        {
            bgSouce = GetComponent<AudioSource>();
            // An AudioSource already on the object is reused, and a new one is added only when
            // none exists.
            if (bgSouce == null)
            {
                bgSouce = gameObject.AddComponent<AudioSource>();
            }
        }

        /// <summary>
        /// 设置物品音效播放器
        /// </summary>
        public void SetEffectAudioSource(AudioSource eftSouce)
        {
            this.eftSouce = eftSouce;
        }

        /// <summary>
        /// 增加AudioClip
        /// </summary>
        /// <param name="key">用于定位的key</param>
        /// <param name="value">查找AudioClip的资源路径</param>
        private void Add(string key, AudioClip value)
        {
            // A key already present or a null clip is ignored, so a failed load is not cached and
            // is tried again on the next request, and Hashtable.Add never sees a duplicate key.
            if (sounds[key] != null || value == null)
            {
                return;
            }
            sounds.Add(key, value);
        }

        /// <summary>
        /// 获取AudioClip
        /// </summary>
        private AudioClip Get(string key)
        {
            // The Hashtable indexer returns null for a missing key, and the 'as' cast below gives
            // null for a value that is not a clip.
            if (sounds[key] == null)
            {
                return null;
            }
            return sounds[key] as AudioClip;
        }
        #region 背景音乐

        public AudioClip LoadAudioClip(string path)
        {
            AudioClip mClip = Get(path);
            if (mClip == null)
            {
                // The asset name is the text after the last '/', so "sound/bg/main" loads asset
                // "main"; a path with no '/' gives LastIndexOf -1, so the whole path becomes the
                // name.
                mClip = ResManager.LoadResourceMusic(path, path.Substring(path.LastIndexOf("/") + 1));
                Add(path, mClip);
            }
            return mClip;
        }

        /// <summary>  
        /// 播放背景音乐
        /// </summary>  
        /// <param name="fname">音乐路径</param>  
        /// <param name="volume">背景音量</param>  
        public AudioClip PlayBackSound(string fname,float volume)
        {
            // With the switch off, null is returned, the same as a failed load.
            if (!GetSoundSwitch(AppConst.SoundBgSwitch))
                return null;
            AudioClip mClip = LoadAudioClip(fname);
            if (mClip != null)
            {
                bgSouce.clip = mClip;
                bgSouce.volume = volume;
                bgSouce.Play();
            }
            return mClip;
        }

        /// <summary>  
        /// 停止播放背景音乐  
        /// </summary>  
        public void StopPlayBackSound()
        {
            if ((bgSouce != null))
            {
                bgSouce.Stop();
                // Clearing the clip as well as stopping the source leaves no clip that a later
                // Play could resume.
                bgSouce.clip = null;
            }
        }
        #endregion
        #region 音效

        /// <summary>  
        /// 播放音效  
        /// </summary>  
        /// <param name="path">音乐路径</param>  
        public void PlayEffectSound(string path)
        {
            if (!GetSoundSwitch(AppConst.SoundEffectSwitch))
                return;
            if (eftSouce != null)
            {
                // If the load fails, the source is left with no clip.
                eftSouce.clip = LoadAudioClip(path);
                eftSouce.Play();
            }
        }

        public void PlayHeroVoice(AudioSource audio,string path)
        {
            if (!GetSoundSwitch(AppConst.SoundEffectSwitch))
                return;
            if (audio != null)
            {
                // Looping is forced off so the voice plays once even if the caller's source was
                // set to loop.
                audio.loop = false;
                audio.clip = LoadAudioClip(path);
                audio.Play();
            }
        }

        private bool GetSoundSwitch(string key)
        {
            return Util.GetMusicSwitchStatus(key);
        }

        #endregion

        #region 聊天语音播放
        public void PlayChatAudio(AudioSource audio,string path)
        {
            // Returns at once, and playback starts later, when the coroutine on this component
            // finishes loading.
            StartCoroutine(LoadAndGetVoiceTime(audio, path));
        }
        public System.Collections.IEnumerator LoadAndGetVoiceTime(AudioSource audio, string audioPath)
        {
            if (!audioPath.Contains("://"))
                audioPath = "file://" + audioPath;
            WWW audioLoader = new WWW(audioPath);
            while (!audioLoader.isDone) yield return 0;
            // The arguments ask for a non-3D clip that is not streamed.
            AudioClip voiceClip = audioLoader.GetAudioClip(false, false);
            if (voiceClip != null)
            {
                audio.loop = false;
                audio.clip = voiceClip;
                audio.Play();
            }
            // The loader is disposed only after its clip has been handed to the source.
            audioLoader.Dispose();
            audioLoader = null;
        }
        #endregion

        #region 剧情语音控制
        public AudioClip PlayStoryAudio(AudioSource storyAudio,string audioPath)
        {
            if (!GetSoundSwitch(AppConst.SoundEffectSwitch))
                return null;
            // Loads directly, bypassing the sounds cache, so every call loads again and nothing is
            // stored.
            AudioClip _clip = ResManager.LoadResourceMusic(audioPath, audioPath.Substring(audioPath.LastIndexOf("/") + 1));
            if (_clip != null)
            {
                storyAudio.loop = false;
                storyAudio.clip = _clip;
                storyAudio.Play();
            }
            return _clip;
        }

        public bool StoryAudioIsPlaying(AudioSource storyAudio)
        {
            return storyAudio.isPlaying;
        }


        /// <summary>
        /// Stops only a source that is playing and otherwise does nothing.
        /// </summary>
        public void StoryAudioIsStop(AudioSource storyAudio)
        {
            if (storyAudio.isPlaying)
                storyAudio.Stop();
        }
        #endregion

        public void AddLuaComponent(GameObject obj)
        {
            // Each call adds another AudioSource, so repeated calls on one object stack several
            // sources.
            obj.AddComponent<AudioSource>();
        }
    }
}
