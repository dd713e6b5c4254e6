/*
 * Base for handbook panels that show creature models through a separate model camera and move
 * points between the UI canvas and that camera's world space. Init runs the base setup, then the
 * InitModelCameraData hook, then caches the canvas transform and computes three fixed screen
 * points that the position getters project to depth m_disCamera. m_modelCamera is not assigned in
 * this class, so every conversion method depends on it being set before use. Creature helpers pick
 * scale, angle and shader from the creature's table Type or from fixed id lists. Sounds are
 * requested through EventDispatcher, and m_nameTimerId links PlayNameAudio with StopNameAudio.
 */
namespace UI
{
    using Common;
    using Core;
    using Entity;
    using proxy;
    using ResourceLoader;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class HandbookPanelBase : UIBase
    {
        public static float StudyTime;
        /// <summary>
        /// Depth along the model camera's view axis at which screen points are projected into world
        /// space. GetFishModelCenterPos(float) is the only getter that takes its own depth.
        /// </summary>
        protected float m_disCamera = 15f;
        /// <summary>
        /// Static fields are shared by every panel instance, so a value set by one panel is visible
        /// to the others.
        /// </summary>
        public static EntityParent m_fishEn = null;
        public static GameObject OceanCamera;
        public static GameObject LobbyCamera;
        protected Camera m_modelCamera;
        protected RenderTexture m_modelRenderTexture;
        private Vector3 m_screenLeftPoint;
        private Vector3 m_screenRightPoint;
        private Vector3 m_screenCenterPoint;
        private RectTransform m_uiCanvaRTrans;
        protected int m_handbookId;
        protected HandbookPanelType m_curPanelType;
        /// <summary>
        /// Id of the timer that plays the second name clip. Zero means no timer has been scheduled
        /// yet.
        /// </summary>
        private uint m_nameTimerId;
        private float startTime;

        public float DisCamera
        {
            get => 
                this.m_disCamera;
            set => 
                this.m_disCamera = value;
        }

        /// <summary>
        /// The left and right points lie outside the visible area, so these positions place a model
        /// just off screen on either side, while the centre point is mid-screen.
        /// </summary>
        public Vector3 GetFishModelLeftPos() => 
            this.m_modelCamera.ScreenToWorldPoint(this.m_screenLeftPoint + new Vector3(0f, 0f, this.m_disCamera));

        public Vector3 GetFishModelRightPos() => 
            this.m_modelCamera.ScreenToWorldPoint(this.m_screenRightPoint + new Vector3(0f, 0f, this.m_disCamera));

        public Vector3 GetFishModelCenterPos() => 
            this.m_modelCamera.ScreenToWorldPoint(this.m_screenCenterPoint + new Vector3(0f, 0f, this.m_disCamera));

        public Vector3 GetFishModelCenterPos(float dis) => 
            this.m_modelCamera.ScreenToWorldPoint(this.m_screenCenterPoint + new Vector3(0f, 0f, dis));

        /// <summary>
        /// The hook runs before SetScreeConstPoint, and the canvas RectTransform is cached here for
        /// GetModelCameraWorldPos and GetModelCameraScreePos.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            this.InitModelCameraData();
            this.m_uiCanvaRTrans = TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();
            this.SetScreeConstPoint();
        }

        protected virtual void InitModelCameraData()
        {
        }

        /// <summary>
        /// Makes the model's "centerpoint" child its parent: the child is moved up to the model's
        /// former parent, and the model is then placed under it. The caller gets back the new
        /// parent, so moving or rotating it pivots the model around that point.
        /// </summary>
        public GameObject SetCenterParent(GameObject go)
        {
            Transform parent = go.transform.Find("centerpoint");
            if (parent == null)
            {
                Debug.LogError("未找到中心点！" + go.gameObject.name);
            }
            parent.SetParent(go.transform.parent);
            go.transform.SetParent(parent);
            return parent.gameObject;
        }

        /// <summary>
        /// Q sets Time.timeScale to 5 and E sets it back to 1. This changes the global time scale,
        /// so it affects everything scaled by Time, not just this panel.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Time.timeScale = 5f;
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                Time.timeScale = 1f;
            }
        }

        /// <summary>
        /// Transform.Find checks the direct name or path first. If that fails, each child subtree
        /// is searched depth-first in index order. The first match is returned, or null if no node
        /// matches.
        /// </summary>
        protected GameObject GetChild(string childName, GameObject go)
        {
            Transform child = go.transform.Find(childName);
            if (child != null)
            {
                return child.gameObject;
            }
            int childCount = go.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                child = go.transform.GetChild(i);
                GameObject found = this.GetChild(childName, child.gameObject);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Canvas width comes from its height times the canvas camera's aspect. For a height of
        /// 1080 at 16:9, the width is 1920, the centre is (960,540), the right point is
        /// x=1920+672=2592 and the left point is x=1248-1920=-672. Each side point therefore sits
        /// 35% of the width beyond its screen edge.
        /// </summary>
        private void SetScreeConstPoint()
        {
            float offScreenShare = 0.35f;
            Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
            RectTransform component = canvas.GetComponent<RectTransform>();
            float y = component.sizeDelta.y;
            float width = canvas.worldCamera.aspect * y;
            float height = y;
            float centreY = height * 0.5f;
            this.m_screenCenterPoint = new Vector3(width * 0.5f, centreY, 0f);
            this.m_screenRightPoint = new Vector3(width + (width * offScreenShare), centreY, 0f);
            this.m_screenLeftPoint = new Vector3((width * (1f - offScreenShare)) - width, centreY, 0f);
        }

        /// <summary>
        /// Projects the middle of the left screen edge to model depth. If the model has a
        /// BoxCollider, it then adds the world position of the collider's +x face centre with y
        /// cleared, so only x and z move the result.
        /// </summary>
        protected Vector3 GetCloseLeftPoint(GameObject fishModel)
        {
            Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
            RectTransform component = canvas.GetComponent<RectTransform>();
            float y = component.sizeDelta.y;
            float width = canvas.worldCamera.aspect * y;
            float height = y;
            Vector3 leftEdgeMiddle = new Vector3(0f, height * 0.5f, 0f);
            BoxCollider collider = fishModel.GetComponent<BoxCollider>();
            Vector3 colliderOffset = Vector3.zero;
            if (collider != null)
            {
                // collider.center is in the collider's local space, so half the local x size moves
                // it to the +x face before TransformPoint.
                Vector3 center = collider.center + new Vector3(collider.size.x / 2f, 0f, 0f);
                colliderOffset = collider.transform.TransformPoint(center);
                colliderOffset.y = 0f;
            }
            Vector3 worldPoint = this.m_modelCamera.ScreenToWorldPoint(leftEdgeMiddle + new Vector3(0f, 0f, this.m_disCamera));
            return (worldPoint + colliderOffset);
        }

        /// <summary>
        /// Rescales a pixel position into canvas units before projecting it with the model camera.
        /// For example, with a 1920x1080 canvas on a 2560x1440 screen, (1280,720) becomes
        /// (960,540).
        /// </summary>
        public Vector3 GetModelCameraWorldPos(Vector2 eventDataPos)
        {
            float x = (this.m_uiCanvaRTrans.sizeDelta.x * eventDataPos.x) / Screen.width;
            float y = (this.m_uiCanvaRTrans.sizeDelta.y * eventDataPos.y) / Screen.height;
            return this.m_modelCamera.ScreenToWorldPoint(new Vector3(x, y, this.m_disCamera));
        }

        /// <summary>
        /// Inverse of GetModelCameraWorldPos: the model camera's screen point is scaled from canvas
        /// units back to device pixels. A zero canvas size would divide by zero.
        /// </summary>
        public Vector2 GetModelCameraScreePos(Vector3 pos)
        {
            Vector2 screenPoint = this.m_modelCamera.WorldToScreenPoint(pos);
            float x = (Screen.width * screenPoint.x) / this.m_uiCanvaRTrans.sizeDelta.x;
            float y = (Screen.height * screenPoint.y) / this.m_uiCanvaRTrans.sizeDelta.y;
            return new Vector2(x, y);
        }

        /// <summary>
        /// Takes a UI element's world position to screen pixels through the canvas camera, then on
        /// into model-camera world space at m_disCamera depth.
        /// </summary>
        public Vector3 UI2ModelCameraWorldPos(Vector3 pos)
        {
            Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
            Vector2 screenPoint = canvas.worldCamera.WorldToScreenPoint(pos);
            return this.GetModelCameraWorldPos(screenPoint);
        }

        public void PlayModuleAudio(HandbookAudioBox audioId, string suffix = ".ogg")
        {
            // The enum value is used directly as the AudioFilesMgr row id, and the row is
            // dereferenced without a null check.
            AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int) audioId);
            string abName = dataById.AudioName + suffix;
            if (!string.IsNullOrEmpty(abName))
            {
                // Sent on the UI-sound channel, with the asset name first and the asset bundle
                // name second.
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", abName, dataById.AbName);
            }
        }

        public void PlayBtnAudio()
        {
            AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", dataById.AudioName + ".ogg", dataById.AbName);
        }

        /// <summary>
        /// Same lookup as PlayModuleAudio, but the name is built with Common.Utils.GetAssetName and
        /// the sound is sent on the effect-sound channel.
        /// </summary>
        public void PlayAudioByEfectSound(HandbookAudioBox audioId, AssetSuffixEnum suffix = AssetSuffixEnum.ogg)
        {
            AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById((int) audioId);
            string assetName = Common.Utils.GetAssetName(dataById.AudioName, suffix);
            string abName = dataById.AbName;
            if (!string.IsNullOrEmpty(assetName))
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", assetName, abName);
            }
        }

        /// <summary>
        /// Uses the logic-sound channel and passes the caller's AudioSource, so playback happens on
        /// that source rather than a shared one.
        /// </summary>
        public void PlaySound(string audioName, string abName, AudioSource audioSource, AssetSuffixEnum suffix = AssetSuffixEnum.ogg)
        {
            string assetName = Common.Utils.GetAssetName(audioName, suffix);
            if (!string.IsNullOrEmpty(assetName))
            {
                EventDispatcher.TriggerEvent<string, string, AudioSource>("SettingEvent.PlayLogicSound", assetName, abName, audioSource);
            }
        }

        /// <summary>
        /// Loads the clip asynchronously and plays it directly on audioSource at full volume
        /// without looping. cb gets the clip length in seconds only after a successful load. A
        /// missing clip is logged and cb is not called.
        /// </summary>
        public void PlaySoundCb(string audioName, string abName, AudioSource audioSource, Action<float> cb)
        {
            string assetName = Common.Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
            ResourceManagerNew resourceManager = TSingleton<ResourceManagerNew>.GetInstance();
            resourceManager.LoadAssetAsync<AudioClip>(assetName, abName, new Action<AudioClip>(clip =>
            {
                if (clip != null)
                {
                    audioSource.clip = clip;
                    audioSource.volume = 1f;
                    audioSource.loop = false;
                    audioSource.Play();
                    if (cb != null)
                    {
                        cb(clip.length);
                    }
                }
                else
                {
                    Debug.LogError("音频找不到错误！" + assetName + " -- Ab包名:" + abName);
                }
            }));
        }

        /// <summary>
        /// A second clip still pending from an earlier call is cancelled first. For CN, the false
        /// variant of the name voice plays and a timer is set for its length. For example, a 1.25 s
        /// clip gives a 1250 ms delay before the true variant plays on the same source. Other
        /// languages play the default variant once.
        /// </summary>
        public void PlayNameAudio(int id, AudioSource m_audioSource)
        {
            if (this.m_nameTimerId != 0)
            {
                TimerHeap.DelTimer(this.m_nameTimerId);
            }
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                string fishAudioName = CreatureParse.GetNameVoice(id, false);
                string fishAbName = CreatureParse.GetNameVoiceAB(id, false);
                this.PlaySoundCb(fishAudioName, fishAbName, m_audioSource, new Action<float>(len =>
                {
                    // Clip length is in seconds while the timer takes milliseconds. The cast
                    // truncates, so 1.2345 s gives 1234.
                    uint delay = (uint) (len * 1000f);
                    this.m_nameTimerId = TimerHeap.AddTimer(delay, 0, new Action(() =>
                    {
                        // These lambdas write back to the captured locals, so the second lookup
                        // replaces the first names before PlaySound uses them.
                        fishAudioName = CreatureParse.GetNameVoice(id, true);
                        fishAbName = CreatureParse.GetNameVoiceAB(id, true);
                        this.PlaySound(fishAudioName, fishAbName, m_audioSource, AssetSuffixEnum.ogg);
                    }));
                }));
            }
            else
            {
                string audioName = CreatureParse.GetNameVoice(id);
                string abName = CreatureParse.GetNameVoiceAB(id);
                this.PlaySound(audioName, abName, m_audioSource, AssetSuffixEnum.ogg);
            }
        }

        /// <summary>
        /// Only cancels the pending second clip. A clip already playing on the AudioSource keeps
        /// playing.
        /// </summary>
        public void StopNameAudio()
        {
            if (this.m_nameTimerId != 0)
            {
                TimerHeap.DelTimer(this.m_nameTimerId);
            }
        }

        protected void StopLobbyEffectSound()
        {
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
        }

        protected void StopLobbySpeakSound()
        {
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
        }

        /// <summary>
        /// Stops the speak channel, then the effect channel.
        /// </summary>
        protected void StopLobbySound()
        {
            this.StopLobbySpeakSound();
            this.StopLobbyEffectSound();
        }

        protected void SaveActive(GameObject go, bool isActive)
        {
            if (go != null)
            {
                go.SetActive(isActive);
            }
            else
            {
                Debug.LogWarning("handbookpanelBase ->>SaveActive ->>not this GameObject");
            }
        }

        /// <summary>
        /// Fixed list of ids treated as plankton. The scale helpers give these ids particle-based
        /// scaling instead of scaling the root.
        /// </summary>
        public bool IsPlankton(int fishId) => 
            fishId == 10170041 || fishId == 10170051 || fishId == 10170061 || fishId == 30010001 || fishId == 30010002 || fishId == 30010003 || fishId == 30010004;

        /// <summary>
        /// A creature counts as a plant when its OceanCreatureMgr row has Type 2. The row is
        /// dereferenced without a null check, so an unknown id throws.
        /// </summary>
        public bool IsPlant(int creatureId)
        {
            OceanCreatureBean dataById = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(creatureId);
            return dataById.Type == 2;
        }

        /// <summary>
        /// Only plants are changed. Any renderer whose shader is "Mobile/Diffuse" is switched to
        /// "Unlit/Texture". Accessing renderer.material gives each renderer its own material
        /// instance, so shared materials are not modified.
        /// </summary>
        public void ChangeMatShader(int handbookId, GameObject go)
        {
            if (!this.IsPlant(handbookId))
            {
                return;
            }
            Shader shader = Shader.Find("Unlit/Texture");
            MeshRenderer[] meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
            foreach (Renderer renderer in meshRenderers)
            {
                if (renderer.material.shader.name.Equals("Mobile/Diffuse"))
                {
                    renderer.material.shader = shader;
                }
            }
            SkinnedMeshRenderer[] skinnedRenderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            Debug.Log(go.gameObject.name + "--" + handbookId + "-" + skinnedRenderers.Length);
            foreach (Renderer renderer in skinnedRenderers)
            {
                if (renderer.material.shader.name.Equals("Mobile/Diffuse"))
                {
                    renderer.material.shader = shader;
                }
            }
        }

        /// <summary>
        /// For the ids in IsModelOffset, the food point lies deeper, under the model-named child
        /// and its Dummy001 node. Otherwise it is a direct child. Null is returned after logging
        /// when the point is not found.
        /// </summary>
        protected Transform GetFishFoodPointTrans(GameObject modelObj, int creatureId)
        {
            Transform foodPoint = null;
            string path = "foodpoint";
            if (this.IsModelOffset(creatureId))
            {
                path = CreatureParse.GetModel(creatureId) + "/Dummy001/foodpoint";
            }
            foodPoint = modelObj.transform.Find(path);
            if (foodPoint == null)
            {
                Debug.Log(path + "未找到foodpoint!" + creatureId + "-" + CreatureParse.GetName(creatureId));
            }
            return foodPoint;
        }

        private bool IsModelOffset(int creatureId)
        {
            if (creatureId == 10060011 || creatureId == 10060021)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The scale multiplies the current localScale, so a second call compounds it. For example,
        /// a non-plant at scale 1 becomes 1.5, then 2.25. Plants use a factor of 3.
        /// </summary>
        protected void InitShowModelScaleAndAngle(GameObject go, int creatureId)
        {
            go.transform.localScale *= this.GetShowCreatureScale(creatureId);
            go.transform.eulerAngles = this.GetAngle(creatureId);
        }

        /// <summary>
        /// Plankton shrinks each ParticleSystem transform to 0.6 of its scale and leaves the root
        /// alone. Nested particle systems therefore shrink more, for example 0.36 for a child of a
        /// scaled one. Plants keep their scale, and all other creatures scale the root by 0.6.
        /// </summary>
        public void InitFoodModelScaleAngle(GameObject go, int creatureId)
        {
            if (this.IsPlankton(creatureId))
            {
                ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particle in particles)
                {
                    Transform trans = particle.gameObject.transform;
                    trans.localScale *= 0.6f;
                }
            }
            else if (this.IsPlant(creatureId))
            {
                go.transform.localScale *= 1f;
            }
            else
            {
                go.transform.localScale *= 0.6f;
            }
            go.transform.eulerAngles = this.GetAngle(creatureId);
        }

        /// <summary>
        /// Unlike InitFoodModelScaleAngle, plants fall into the root-scaling branch here and are
        /// shrunk to 0.6. Plankton leaves the root unscaled, so its BoxCollider is shrunk directly
        /// to match the particles. This requires a BoxCollider on the root.
        /// </summary>
        protected void InitDragFoodModelScaleAngle(GameObject go, int creatureId)
        {
            if (this.IsPlankton(creatureId))
            {
                ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particle in particles)
                {
                    Transform trans = particle.gameObject.transform;
                    trans.localScale *= 0.6f;
                }
                BoxCollider collider = go.GetComponent<BoxCollider>();
                collider.size *= 0.6f;
            }
            else
            {
                go.transform.localScale *= 0.6f;
            }
            go.transform.eulerAngles = this.GetAngle(creatureId);
        }

        /// <summary>
        /// Plants keep zero rotation. Every other creature is turned -90 degrees about y.
        /// </summary>
        public Vector3 GetAngle(int creatureId)
        {
            if (this.IsPlant(creatureId))
            {
                return Vector3.zero;
            }
            return new Vector3(0f, -90f, 0f);
        }

        protected float GetShowCreatureScale(int creatureId)
        {
            if (this.IsPlant(creatureId))
            {
                return 3f;
            }
            return 1.5f;
        }

        public string GetEffAbName(string name) => 
            "maps_tropic01_effect_" + name;

        protected void StartNameTeachPutDot()
        {
        }

        protected void FinishPutNameTeachPutDot()
        {
        }

        /// <summary>
        /// Maps a panel type to three step numbers. Any other type gets the default array of three
        /// zeros.
        /// </summary>
        private int[] GetStep(HandbookPanelType panelType)
        {
            int[] steps = new int[3];
            switch (panelType)
            {
                case HandbookPanelType.PuzzlePanel:
                    steps = new int[] { 5, 9, 13 };
                    break;
                case HandbookPanelType.FoodPanel:
                    steps = new int[] { 6, 10, 14 };
                    break;
                case HandbookPanelType.EatPanel:
                    steps = new int[] { 7, 11, 15 };
                    break;
            }
            return steps;
        }

        /// <summary>
        /// Reads the current topic and this panel's steps, then records the real time since startup
        /// in startTime before calling BeginPutDot. m_curPanelType should be set before this call
        /// so GetStep picks the right steps.
        /// </summary>
        protected void StartPutDot()
        {
            PracticeMainProxy practiceProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            TopicBean topic = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(practiceProxy.CurID);
            int[] steps = this.GetStep(this.m_curPanelType);
            this.startTime = Time.realtimeSinceStartup;
            this.BeginPutDot();
        }

        protected void BeginPutDot()
        {
        }

        protected void FinishPutDot()
        {
        }

        protected void FailPutDot()
        {
        }
    }
}
