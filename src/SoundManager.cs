/*
 * Plays the game's audio through four child AudioSources, for music, UI sound, effects and speech,
 * all driven by string-named events from Core.EventDispatcher. Init creates the sources, copies
 * mute flags and volume from the AppSettings singleton and subscribes the handlers, and OnDestroy
 * unsubscribes them. Each play event loads an AudioClip asynchronously by asset and bundle name.
 * The load callback hands the clip to __OnPlay, which swaps the source's clip and starts it. Mute
 * flags and volumes live in fields, so later plays and caller-supplied sources pick them up.
 */
using XLua;
using UnityEngine;

public class SoundManager : Core.TSingletonM<SoundManager> {

        /// <summary>
        /// The UI sound source is the only one whose volume __OnModifySoundVolume updates
        /// immediately.
        /// </summary>
        private AudioSource m_defaultSoundSource;
        /// <summary>
        /// Init replaces these with new sources, so anything assigned in the inspector is
        /// overwritten.
        /// </summary>
        public AudioSource m_defaultMusicSource;
        public AudioSource m_defaultEffectSource;
        public AudioSource m_defaultSpeakSource;
        /// <summary>
        /// Applied by __OnPlay to the sound, effect, speech and logic sources each time a clip
        /// starts.
        /// </summary>
        private float m_soundVolume;
        private float m_musicVolue;
        /// <summary>
        /// Shared by the sound, effect and speech sources, and copied onto each logic source when
        /// it is asked to play.
        /// </summary>
        private bool m_bSoundSourceMute;
        private bool m_bMusicSourceMute;
		
		/// <summary>
		/// Each bridge is checked at the top of its matching method. When a bridge is non-null, the
		/// call is forwarded to it with this instance and the arguments, and the C# body is
		/// skipped.
		/// </summary>
		static XLua.DelegateBridge _c__Hotfix0_ctor;
       static XLua.DelegateBridge __Hotfix0_Awake;
       static XLua.DelegateBridge __Hotfix0_Init;
       static XLua.DelegateBridge __Hotfix0_OnDestroy;
       static XLua.DelegateBridge __Hotfix0___AddListenters;
       static XLua.DelegateBridge __Hotfix0___RemoveListenters;
       static XLua.DelegateBridge __Hotfix0___OnOpenMusic;
       static XLua.DelegateBridge __Hotfix0___OnOpenUISound;
       static XLua.DelegateBridge __Hotfix0___OnModifySoundVolume;
       static XLua.DelegateBridge __Hotfix0___OnModifyMusicVolume;
       static XLua.DelegateBridge __Hotfix0___OnPlayLogicSound;
       static XLua.DelegateBridge __Hotfix0___OnStopLogicSound;
       static XLua.DelegateBridge __Hotfix0___OnPlayUISound;
       static XLua.DelegateBridge __Hotfix0___StopUISound;
       static XLua.DelegateBridge __Hotfix0___OnPlayEffectSound;
       /// <summary>
       /// The three-argument __OnPlayEffectSound overload has its own bridge, so each overload can
       /// be redirected separately.
       /// </summary>
       static XLua.DelegateBridge __Hotfix1___OnPlayEffectSound;
       static XLua.DelegateBridge __Hotfix0___StopEffectSound;
       static XLua.DelegateBridge __Hotfix0___OnPlaySpeakSound;
       static XLua.DelegateBridge __Hotfix0___StopSpeakSound;
       static XLua.DelegateBridge __Hotfix0___OnReplaySpeakSound;
       static XLua.DelegateBridge __Hotfix0___OnPauseSpeakSound;
       static XLua.DelegateBridge __Hotfix0___ContinueSpeakSound;
       static XLua.DelegateBridge __Hotfix0___OnPlayMusic;
       static XLua.DelegateBridge __Hotfix0___OnStopMusic;
       static XLua.DelegateBridge __Hotfix0___OnContinueMusic;
       static XLua.DelegateBridge __Hotfix0___OnPlay;
       
       /// <summary>
       /// Here the bridge runs after the defaults are set and does not skip them. Init later
       /// replaces both volumes with the settings value.
       /// </summary>
       public SoundManager() {
                m_soundVolume = 1;



                m_musicVolue = 0.5f;

                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor.__Gen_Delegate_Imp8(this);
                }

        }
       
    void Awake()
    {
        if (__Hotfix0_Awake != null)
        {
            __Hotfix0_Awake.__Gen_Delegate_Imp8(this); return;

        }
        
            // Keeps the manager, its child sources and its subscriptions across scene loads.
            DontDestroyOnLoad(this);
        
    }
    
    /// <summary>
    /// Must run before any sound event is dispatched, because the handlers use the sources created
    /// here. Calling it again creates four more child objects and re-points the fields at them.
    /// </summary>
    public void Init()
    {
        if (__Hotfix0_Init != null)
        {
            __Hotfix0_Init.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            // Each source sits on its own child GameObject, so it shares the manager's lifetime.
            GameObject musicSource = new GameObject("MusicSource");
            musicSource.transform.SetParent(transform);
            m_defaultMusicSource = musicSource.AddComponent<AudioSource>();
            

            m_bMusicSourceMute = (Core.TSingleton<AppSettings>.GetInstance().musicBgEnum == MusicBgEnum.OFF);
            m_defaultMusicSource.mute = m_bMusicSourceMute;

            GameObject soundSource = new GameObject("SoundSource");
            soundSource.transform.SetParent(transform);
            m_defaultSoundSource = soundSource.AddComponent<AudioSource>();
            

            // The single voicePromptEnum setting mutes the sound, effect and speech sources
            // together.
            m_bSoundSourceMute = (Core.TSingleton<AppSettings>.GetInstance().voicePromptEnum == VoicePromptEnum.OFF);
            m_defaultSoundSource.mute = m_bSoundSourceMute;

            //音效源
            GameObject effectSource = new GameObject("EffectSource");
            effectSource.transform.SetParent(transform);
            m_defaultEffectSource = effectSource.AddComponent<AudioSource>();
            m_defaultEffectSource.mute = m_bSoundSourceMute;

            //讲话源
            GameObject speakSource = new GameObject("SpeakSource");
            speakSource.transform.SetParent(transform);
            m_defaultSpeakSource = speakSource.AddComponent<AudioSource>();
            m_defaultSpeakSource.mute = m_bSoundSourceMute;

            // Both volumes start from tvVolume without the 0.05/0.95 clamping that the modify
            // handlers apply.
            m_musicVolue = Core.TSingleton<AppSettings>.GetInstance().tvVolume;
            m_soundVolume = Core.TSingleton<AppSettings>.GetInstance().tvVolume;
            // Subscribing after all four sources exist means no handler runs against a null
            // source.
            __AddListenters();
        }
        
    }
    
    void OnDestroy()
    {
        if (__Hotfix0_OnDestroy != null)
        {
            __Hotfix0_OnDestroy.__Gen_Delegate_Imp8(this); return;

        }

        {
            // Must mirror __AddListenters pair for pair, with the same event name, type arguments
            // and handler; otherwise that subscription is not removed.
            __RemoveListenters();
        }
        
    }
    
    void __AddListenters()
    {
        if (__Hotfix0___AddListenters != null)
        {
            __Hotfix0___AddListenters.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            // A sender's event name and argument types must match these exactly to reach a
            // handler.
            Core.EventDispatcher.AddEventListener<bool>("SettingEvent.OpenMusic", __OnOpenMusic);
            Core.EventDispatcher.AddEventListener<bool>("SettingEvent.OpenUISoundMsg", __OnOpenUISound);
            Core.EventDispatcher.AddEventListener<string, string>("SettingEvent.PlayUISound", __OnPlayUISound);
            Core.EventDispatcher.AddEventListener("SettingEvent.StopUISound", __StopUISound);

            Core.EventDispatcher.AddEventListener<string, string>("SettingEvent.PlaySpeakSound", __OnPlaySpeakSound);
            Core.EventDispatcher.AddEventListener("SettingEvent.StopSpeakSound", __StopSpeakSound);
            
            Core.EventDispatcher.AddEventListener("SettingEvent.ReplaySpeakSound", __OnReplaySpeakSound);
            Core.EventDispatcher.AddEventListener("SettingEvent.ContinueSpeakSound", __ContinueSpeakSound);
            Core.EventDispatcher.AddEventListener("SettingEvent.PauseSpeakSound", __OnPauseSpeakSound);

            Core.EventDispatcher.AddEventListener<string, string>("SettingEvent.PlayEffectSound", __OnPlayEffectSound);
            // The bool type argument selects the three-argument overload of __OnPlayEffectSound.
            Core.EventDispatcher.AddEventListener<string, string, bool>("SettingEvent.PlayEffectSoundLoop", __OnPlayEffectSound);
            Core.EventDispatcher.AddEventListener("SettingEvent.StopEffectSound", __StopEffectSound);

            // Logic sounds play on an AudioSource supplied by the sender rather than on one of the
            // manager's own sources.
            Core.EventDispatcher.AddEventListener<string, string, AudioSource>("SettingEvent.PlayLogicSound", __OnPlayLogicSound);
            Core.EventDispatcher.AddEventListener<AudioSource>("SettingEvent.StopLogicSound", __OnStopLogicSound);
            
            Core.EventDispatcher.AddEventListener<string, string>("SettingEvent.PlayMusic", __OnPlayMusic);
            Core.EventDispatcher.AddEventListener("SettingEvent.StopMusic", __OnStopMusic);
            Core.EventDispatcher.AddEventListener("SettingEvent.ContinueMusic", __OnContinueMusic);
            
            Core.EventDispatcher.AddEventListener<float>("SettingEvent.ModifySoundVolume", __OnModifySoundVolume);
            Core.EventDispatcher.AddEventListener<float>("SettingEvent.ModifyMusicVolume", __OnModifyMusicVolume);
        }
        
    }
    
    void __RemoveListenters()
    {
        if (__Hotfix0___RemoveListenters != null)
        {
            __Hotfix0___RemoveListenters.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            Core.EventDispatcher.RemoveEventListener<bool>("SettingEvent.OpenMusic", __OnOpenMusic);
            Core.EventDispatcher.RemoveEventListener<bool>("SettingEvent.OpenUISoundMsg", __OnOpenUISound);
            Core.EventDispatcher.RemoveEventListener<string, string>("SettingEvent.PlayUISound", __OnPlayUISound);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.StopUISound", __StopUISound);

            Core.EventDispatcher.RemoveEventListener<string, string>("SettingEvent.PlaySpeakSound", __OnPlaySpeakSound);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.StopSpeakSound", __StopSpeakSound);
            
            Core.EventDispatcher.RemoveEventListener("SettingEvent.ReplaySpeakSound", __OnReplaySpeakSound);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.ContinueSpeakSound", __ContinueSpeakSound);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.PauseSpeakSound", __OnPauseSpeakSound);

            Core.EventDispatcher.RemoveEventListener<string, string>("SettingEvent.PlayEffectSound", __OnPlayEffectSound);
            Core.EventDispatcher.RemoveEventListener<string, string, bool>("SettingEvent.PlayEffectSoundLoop", __OnPlayEffectSound);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.StopEffectSound", __StopEffectSound);

            Core.EventDispatcher.RemoveEventListener<string, string, AudioSource>("SettingEvent.PlayLogicSound", __OnPlayLogicSound);
            Core.EventDispatcher.RemoveEventListener<AudioSource>("SettingEvent.StopLogicSound", __OnStopLogicSound);
            
            Core.EventDispatcher.RemoveEventListener<string, string>("SettingEvent.PlayMusic", __OnPlayMusic);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.StopMusic", __OnStopMusic);
            Core.EventDispatcher.RemoveEventListener("SettingEvent.ContinueMusic", __OnContinueMusic);

            Core.EventDispatcher.RemoveEventListener<float>("SettingEvent.ModifySoundVolume", __OnModifySoundVolume);
            Core.EventDispatcher.RemoveEventListener<float>("SettingEvent.ModifyMusicVolume", __OnModifyMusicVolume);
        }
        
    }
    
    private void __OnOpenMusic(bool isOn)
    {
        if (__Hotfix0___OnOpenMusic != null)
        {
            __Hotfix0___OnOpenMusic.__Gen_Delegate_Imp9(this, isOn); return;

        }

        {
            // Music muting is independent of the shared sound mute flag.
            m_bMusicSourceMute = !isOn;
            m_defaultMusicSource.mute = m_bMusicSourceMute;
        }
        
    }
    
    /// <summary>
    /// This applies to the UI sound, effect and speech sources, as the start does.
    /// </summary>
    private void __OnOpenUISound(bool isOn)
    {
        if (__Hotfix0___OnOpenUISound != null)
        {
            __Hotfix0___OnOpenUISound.__Gen_Delegate_Imp9(this, isOn); return;

        }

        {
            // Logic sources are not touched here; they take the new flag on their next play
            // request.
            m_bSoundSourceMute = !isOn;
            m_defaultSoundSource.mute = m_bSoundSourceMute;
            m_defaultEffectSource.mute = m_bSoundSourceMute;
            m_defaultSpeakSource.mute = m_bSoundSourceMute;
        }
        
    }

    private void __OnModifySoundVolume(float data)
    {
        if (__Hotfix0___OnModifySoundVolume != null)
        {
            __Hotfix0___OnModifySoundVolume.__Gen_Delegate_Imp17(this, data); return;

        }
        
        {
            // Snaps values near the ends: 0.97 becomes 1, 0.03 becomes 0, and 0.5 stays 0.5.
            m_soundVolume = data > 0.95f ? 1 : data < 0.05f ? 0 : data;
            // Effect, speech and logic sources take the new m_soundVolume only when __OnPlay next
            // starts a clip on them.
            if (m_defaultSoundSource != null)
            {
                m_defaultSoundSource.volume = m_soundVolume;
            }
        }
        
    }

    private void __OnModifyMusicVolume(float data)
    {
        if (__Hotfix0___OnModifyMusicVolume != null)
        {
            __Hotfix0___OnModifyMusicVolume.__Gen_Delegate_Imp17(this, data); return;

        }
        
        {
            // Same clamp as for sound volume; the music source takes the new value at once.
            m_musicVolue = data > 0.95f ? 1 : data < 0.05f ? 0 : data;
            if (m_defaultMusicSource != null)
            {
                m_defaultMusicSource.volume = m_musicVolue;
            }
        }
        
    }

    private void __OnPlayLogicSound(string assetName, string abName, AudioSource source)
    {
        if (__Hotfix0___OnPlayLogicSound != null)
        {
            __Hotfix0___OnPlayLogicSound.__Gen_Delegate_Imp22(this, assetName, abName, source); return;

        }

        {
            // The mute flag is copied when playback is requested, not when the clip arrives.
            source.mute = m_bSoundSourceMute;
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // The caller may have destroyed its source before the clip arrived.
                if (source != null)
                {
                    __OnPlay(source, clip, m_soundVolume, false);
                }
                // The bundle is released after every request, including when the source is gone.
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }

    private void __OnStopLogicSound(AudioSource source)
    {
        if (__Hotfix0___OnStopLogicSound != null)
        {
            __Hotfix0___OnStopLogicSound.__Gen_Delegate_Imp11(this, source); return;

        }
        
        {
            // A null source is ignored.
            if (source != null)
            {
                source.Stop();
            }
        }
        
    }

    private void __OnPlayUISound(string assetName, string abName)
    {
        if (__Hotfix0___OnPlayUISound != null)
        {
            __Hotfix0___OnPlayUISound.__Gen_Delegate_Imp16(this, assetName, abName); return;

        }

        {
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // The callback reads m_soundVolume when the load completes, so a volume change
                // made during loading is used.
                __OnPlay(m_defaultSoundSource, clip, m_soundVolume, false);
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }
    
    private void __StopUISound()
    {
        if (__Hotfix0___StopUISound != null)
        {
            __Hotfix0___StopUISound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultSoundSource != null)
            {
                m_defaultSoundSource.Stop();
            }
        }
        
    }

    private void __OnPlayEffectSound(string assetName, string abName)
    {
        if (__Hotfix0___OnPlayEffectSound != null)
        {
            __Hotfix0___OnPlayEffectSound.__Gen_Delegate_Imp16(this, assetName, abName); return;

        }
        
        {
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // This overload never loops; looping needs the PlayEffectSoundLoop event.
                __OnPlay(m_defaultEffectSource, clip, m_soundVolume, false);
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }
    
    private void __OnPlayEffectSound(string assetName, string abName, bool isLoop)
    {
        if (__Hotfix1___OnPlayEffectSound != null)
        {
            __Hotfix1___OnPlayEffectSound.__Gen_Delegate_Imp23(this, assetName, abName, isLoop); return;

        }

        {
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // With isLoop true, the clip repeats until StopEffectSound runs or a new clip
                // replaces it.
                __OnPlay(m_defaultEffectSource, clip, m_soundVolume, isLoop);
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }

    private void __StopEffectSound()
    {
        if (__Hotfix0___StopEffectSound != null)
        {
            __Hotfix0___StopEffectSound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultEffectSource != null)
            {
                m_defaultEffectSource.Stop();
            }
        }
        
    }

    private void __OnPlaySpeakSound(string assetName, string abName)
    {
        if (__Hotfix0___OnPlaySpeakSound != null)
        {
            __Hotfix0___OnPlaySpeakSound.__Gen_Delegate_Imp16(this, assetName, abName); return;

        }
        
        {
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // Speech plays once; the other speak events pause, resume, replay or stop it
                // without reloading.
                __OnPlay(m_defaultSpeakSource, clip, m_soundVolume, false);
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }
    
    private void __StopSpeakSound()
    {
        if (__Hotfix0___StopSpeakSound != null)
        {
            __Hotfix0___StopSpeakSound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultSpeakSource != null)
            {
                m_defaultSpeakSource.Stop();
            }
        }
        
    }

    private void __OnReplaySpeakSound()
    {
        if (__Hotfix0___OnReplaySpeakSound != null)
        {
            __Hotfix0___OnReplaySpeakSound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultSpeakSource != null)
            {
                // Plays whatever clip __OnPlay last assigned to the speech source; no load is
                // made.
                m_defaultSpeakSource.Play();
            }
        }
        
    }
    
    private void __OnPauseSpeakSound()
    {
        if (__Hotfix0___OnPauseSpeakSound != null)
        {
            __Hotfix0___OnPauseSpeakSound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultSpeakSource != null)
            {
                // Pausing keeps the clip assigned, so __ContinueSpeakSound and
                // __OnReplaySpeakSound can play it again.
                m_defaultSpeakSource.Pause();
            }
        }
        
    }
    
    private void __ContinueSpeakSound()
    {
        if (__Hotfix0___ContinueSpeakSound != null)
        {
            __Hotfix0___ContinueSpeakSound.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultSpeakSource != null)
            {
                m_defaultSpeakSource.Play();
            }
        }
        
    }

    private void __OnPlayMusic(string assetName, string abName)
    {
        if (__Hotfix0___OnPlayMusic != null)
        {
            __Hotfix0___OnPlayMusic.__Gen_Delegate_Imp16(this, assetName, abName); return;

        }
        
        {
            ResourceLoader.ResourceManagerNew resMgr = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(assetName, abName, (clip) =>
            {
                // Music always loops and uses the music volume instead of the sound volume.
                __OnPlay(m_defaultMusicSource, clip, m_musicVolue, true);
                resMgr.UnloadAssetByAssetBundleName(abName, false);
            });
        }
        
    }
    
    private void __OnStopMusic()
    {
        if (__Hotfix0___OnStopMusic != null)
        {
            __Hotfix0___OnStopMusic.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultMusicSource != null)
            {
                // Stop keeps the clip assigned, which lets __OnContinueMusic play it again without
                // reloading.
                m_defaultMusicSource.Stop();
            }
        }
        
    }

    private void __OnContinueMusic()
    {
        if (__Hotfix0___OnContinueMusic != null)
        {
            __Hotfix0___OnContinueMusic.__Gen_Delegate_Imp8(this); return;

        }
        
        {
            if (m_defaultMusicSource != null)
            {
                m_defaultMusicSource.Play();
            }
        }
        
    }

    /// <summary>
    /// Every play handler ends here. Volume and loop are written on every call, so a one-shot
    /// played after a looping effect on the same source stops the looping.
    /// </summary>
    private void __OnPlay(AudioSource audioSource, AudioClip clip, float soundVolume, bool isLoop)
    {
        if (__Hotfix0___OnPlay != null)
        {
            __Hotfix0___OnPlay.__Gen_Delegate_Imp24(this, audioSource, clip, soundVolume, isLoop); return;

        }

        {
            // A null clip, as from a failed load, leaves the source and its current clip as they
            // were.
            if (clip != null)
            {
                AudioClip prevClip = audioSource.clip;
                // The old clip is unloaded only when a different clip replaces it. If the UI
                // source held clip A and B arrives, A is unloaded; replaying A keeps it loaded.
                if (prevClip != null && prevClip != clip)
                {
                    Resources.UnloadAsset(prevClip);
                }
                audioSource.clip = clip;
                audioSource.volume = soundVolume;
                audioSource.loop = isLoop;
                audioSource.Play();
            }
        }

    }
    
}
