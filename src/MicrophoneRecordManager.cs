using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Android;

public class MicrophoneRecordManager : Core.TSingletonM<MicrophoneRecordManager> {

        //标识声音权限，保证只申请一次
        const string MicroPrefsString = "MicroHasPermission";
		private bool alreadySetPermiss = false; 
		
		public static float volume;
		private AudioClip m_micRecord;
		private float m_volumeLimit = 0.1f;//声音值低于为没声音
		private bool m_startRecord;

		// 存放麦克风输入的音量值
        private float[] volumeData = new float[128];

        private Action OnTrackMicphoneInput;

        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        void Start()
        {
        }

        public bool HasChooseMicroPermission()
        {
            bool hasAuthorized = false;

            if (PlayerPrefs.HasKey(MicroPrefsString))
            {
                hasAuthorized =  PlayerPrefs.GetInt(MicroPrefsString) == 1;
            }
            return hasAuthorized;

        }

		//安卓SDK版本大于23 才需要动态申请危险权限
        public bool HasMicroPermission()
        {
            bool hasAuthorized = false;

            hasAuthorized = Permission.HasUserAuthorizedPermission(Permission.Microphone);
            return hasAuthorized;
        }

        public void ReqMicroPermission(Action OnAgreeCallBack, Action OnDefuseCallBack)
        {
            #if UNITY_ANDROID
			 Permission.RequestUserPermission(Permission.Microphone);
			
            StartCoroutine(GetPermissionForAndroid(OnAgreeCallBack,OnDefuseCallBack));
            #elif UNITY_IOS 
            StartCoroutine(GetPermissionForIOS(OnAgreeCallBack,OnDefuseCallBack));
            #endif

            if (!PlayerPrefs.HasKey(MicroPrefsString))
            {
                PlayerPrefs.SetInt(MicroPrefsString, 1);
            }
        }

        IEnumerator GetPermissionForAndroid(Action OnAgreeCallBack, Action OnDefuseCallBack)
        {
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;
            if (Permission.HasUserAuthorizedPermission(Permission.Microphone))
            {
                if (OnAgreeCallBack != null)
                    OnAgreeCallBack();
            }
            else
            {
                if (OnDefuseCallBack != null)
                    OnDefuseCallBack();
            }
        }

        IEnumerator GetPermissionForIOS(Action OnAgreeCallBack, Action OnDefuseCallBack)
        {
            foreach (var device in Microphone.devices)
            {
                Debug.Log("Name: " + device);
            }

            yield return Application.RequestUserAuthorization(UserAuthorization.Microphone);
            if (Application.HasUserAuthorization(UserAuthorization.Microphone))
            {
                Debug.Log("GetPermissionForIOS: Has");
                if (OnAgreeCallBack != null)
                    OnAgreeCallBack();
            }
            else
            {
                Debug.Log("GetPermissionForIOS: not has");
                if (OnDefuseCallBack != null)
                    OnDefuseCallBack();
            }


        }


        void Update()
        {
            if (!m_startRecord)
            {                
                return;
            }

            float maxVolume = GetMaxVolume();

            // 超过设定的volume值  
            if (maxVolume > m_volumeLimit && OnTrackMicphoneInput != null)
            {

                OnTrackMicphoneInput();
                StopRecord();
            }
           

        }

        public void StartRecord(Action inputCompleteCallBack)
        {
            OnTrackMicphoneInput = inputCompleteCallBack;
            if (Microphone.devices.Length >= 1)
            {
                Microphone.End(null);//没有参数意味着默认的语音输入设备，该方法结束一个麦克风的记录数据的运行.
                m_micRecord = Microphone.Start(null, true, 999, 44100);
                // 标识为开始状态
                m_startRecord = true;
            }
            else
            {
                Debug.LogError("未找到麦克风设备！");
            }
        }

        public void StopRecord()
        {
            Debug.Log("--- stop Record----");
            m_startRecord = false;
            OnTrackMicphoneInput = null;
            Microphone.End(null);
        }

        /// <summary>
        /// 获取麦克风输入的最大响度 
        /// </summary>
        /// <returns></returns>
        private float GetMaxVolume()
        {
            float maxVolume = 0f;

            int dec = Microphone.GetPosition(null) - volumeData.Length + 1;

            if (dec < 0)
            {
                return 0f;
            }

            m_micRecord.GetData(volumeData, dec);

            for (int i = 0; i < volumeData.Length; ++i)
            {
                var vol = Mathf.Abs(volumeData[i]);

                if (maxVolume < vol)
                {
                    maxVolume = vol;
                }

            }
            return maxVolume;
        }


    }
