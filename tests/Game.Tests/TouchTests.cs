using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Core;
using OceanPlayer;
using proxy;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Touch and collisions in the ocean world: a topic entrance the way OceanWorldManager builds it
    /// (TopicRoot/101 with its TopicEntranceItem, the entrance effect's collider on the OceanTopic
    /// layer, the ball above it) and the player's entity with its ActorMyself, CharacterController
    /// and model, in front of the camera tagged MainCamera.
    /// </summary>
    public class TouchTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "touch-" + Guid.NewGuid().ToString("N"));
        readonly MyselfEntity m_player;
        readonly TopicEntranceItem m_entrance;
        readonly GameObject m_entranceCollider;
        readonly List<PanelType> m_shown = new List<PanelType>();
        readonly Action<PanelType, UIData> m_onShow;

        public TouchTests()
        {
            PlayerLoop.Reset();
            Directory.CreateDirectory(m_dir);
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            new GameObject("CameraFar", typeof(Camera)) { tag = "MainCamera" };

            m_entrance = Entrance(101, new Vector3(0, 0, 20), out m_entranceCollider);

            var go = new GameObject("MyselfPlayer");
            var model = new GameObject("Model", typeof(Animator));
            model.transform.SetParent(go.transform, false);
            m_player = new MyselfEntity { GameObject = go, Transform = go.transform, Model = model, ConfigBean = new RoleBaseBean { Scope = 20, SwimmingSpeed = 3000 } };
            m_player.Transform.position = new Vector3(0, 0, 5);
            m_player.CharacterCtrl = go.AddComponent<CharacterController>();
            m_player.CharacterCtrl.radius = 0.2f;
            m_player.CharacterCtrl.height = 1;
            m_player.MecanimBehaviour = go.AddComponent<MecanimBehaviour>();
            go.AddComponent<ActorMyself>().theEntity = m_player;
            m_player.ChangeMotionState("FLOAT");
            m_onShow = (type, data) => m_shown.Add(type);
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
        }

        public void Dispose()
        {
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, m_onShow);
            m_player.ChangeMotionState("FLOAT");
            PlayerLoop.Reset();
            TSingleton<ProxyManager>.GetInstance().OnDestory();
            Directory.Delete(m_dir, true);
        }

        static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);

        /// <summary>
        /// What OceanWorldManager holds once the map, the entrances (Init, whose effects come from
        /// bundles) and the player's model are made.
        /// </summary>
        void HoldTheEntranceAndThePlayer()
        {
            OceanWorldManager world = OceanWorldManager.GetInstance();
            world.PointManager = new OceanPointManager();
            world.TopicItemDic[101] = m_entrance;
            Set(m_entrance, "m_topicId", 101);
            Set(world, "m_myselfEntity", m_player);
        }

        static TopicEntranceItem Entrance(int topicId, Vector3 position, out GameObject collider)
        {
            var item = new GameObject(topicId.ToString());
            item.transform.position = position;
            var entrance = item.AddComponent<TopicEntranceItem>();
            collider = new GameObject("topic_entry_open(Clone)", typeof(BoxCollider)) { layer = Utils.GetLayerByName(LayerEnum.OceanTopic) };
            collider.transform.SetParent(item.transform, false);
            collider.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
            var ball = new GameObject("qiu");
            ball.transform.SetParent(collider.transform, false);
            ball.transform.localPosition = new Vector3(0, 2, 0);
            entrance.BallTrans = ball.transform;
            return entrance;
        }

        /// <summary>
        /// A tap on the entrance reaches InputController as a touch; its ray, on the interactive
        /// layers only, takes the nearest hit and the player starts swimming to the entrance's
        /// ball. A fish in front is on a layer the ray leaves out; a piece of garbage behind is
        /// farther (and would start nothing).
        /// </summary>
        [Fact]
        public void TapOnATopicEntranceStartsTheSwimToItsBall()
        {
            var fish = new GameObject("model_clownfish(Clone)", typeof(BoxCollider)) { layer = Utils.GetLayerByName(LayerEnum.Fish) };
            fish.transform.position = new Vector3(0, 0, 10);
            var garbage = new GameObject("garbage", typeof(BoxCollider)) { layer = Utils.GetLayerByName(LayerEnum.Garbage) };
            garbage.transform.position = new Vector3(0, 0, 40);
            var input = new GameObject("OceanPanel(Clone)").AddComponent<InputController>();
            input.SetMyselfEn(m_player);
            PlayerLoop.RunFrame();

            var output = new StringWriter();
            new Player(m_dir, m_dir, output).Execute("tap 101/topic_entry_open(Clone)");

            Assert.Equal("", output.ToString());
            Assert.Equal("AutoMoveToEntrance", m_player.CurrentMotionState);
            for (int i = 0; i < 5; i++)
            {
                PlayerLoop.Advance(0.1f);
                PlayerLoop.RunFrame();
                TimerHeap.Tick();
            }
            Assert.True(m_player.Transform.position.z > 5.5f, "the player is still at " + m_player.Transform.position);
        }

        /// <summary>
        /// The swim to an entrance that has nothing to touch (the Player's race door) ends beside
        /// it; the swim to a topic entrance still reaches its collider and opens its purchase check.
        /// </summary>
        [Fact]
        public void TheSwimToAnEntranceEndsBesideItOrInItsCollider()
        {
            HoldTheEntranceAndThePlayer();
            void Swim(Transform to)
            {
                m_player.ChangeMotionState("AutoMoveToEntrance", to);
                for (int i = 0; i < 100 && m_player.CurrentMotionState == "AutoMoveToEntrance"; i++)
                {
                    PlayerLoop.Advance(0.1f);
                    PlayerLoop.RunFrame();
                    TimerHeap.Tick();
                }
            }

            var door = new GameObject("RaceDoor");
            door.transform.position = new Vector3(-15, 0, 5);
            Swim(door.transform);
            Assert.NotEqual("AutoMoveToEntrance", m_player.CurrentMotionState);
            Assert.InRange(Vector3.Distance(m_player.Transform.position, door.transform.position), 1f, 1.5f);
            Assert.Empty(m_shown);

            m_player.Transform.position = new Vector3(0, 0, 5);
            Swim(m_entrance.BallTrans);
            Assert.Equal(new[] { PanelType.ParentCheckPanel }, m_shown);
        }

        /// <summary>
        /// Swimming into an entrance's collider is a controller hit on the OceanTopic layer:
        /// ActorMyself takes the player to the topic, and its purchase check comes first.
        /// </summary>
        [Fact]
        public void SwimmingIntoATopicEntranceOpensItsPurchaseCheck()
        {
            HoldTheEntranceAndThePlayer();

            m_player.CharacterCtrl.Move(new Vector3(0, 0, 2));
            Assert.Empty(m_shown);
            m_player.CharacterCtrl.Move(new Vector3(0, 0, 11));

            Assert.Equal(new[] { PanelType.ParentCheckPanel }, m_shown);
        }

        /// <summary>
        /// On land the player walks on the ground: touching it does not hold back the entrance.
        /// </summary>
        [Fact]
        public void WalkingOnLandIntoATopicEntranceOpensItsPurchaseCheck()
        {
            CustomScenesManager scenes = TSingletonM<CustomScenesManager>.GetInstance();
            GameSceneType scene = scenes.CurGameScene;
            try
            {
                scenes.CurGameScene = GameSceneType.Ocean004;
                HoldTheEntranceAndThePlayer();
                var ground = new GameObject("ground", typeof(BoxCollider)) { layer = Utils.GetLayerByName(LayerEnum.OceanGround) };
                ground.transform.position = new Vector3(0, -1, 10);
                ground.GetComponent<BoxCollider>().size = new Vector3(10, 1.2f, 30);

                m_player.CharacterCtrl.Move(new Vector3(0, 0, 2));
                m_player.CharacterCtrl.Move(new Vector3(0, 0, 11));

                Assert.Equal(new[] { PanelType.ParentCheckPanel }, m_shown);
            }
            finally
            {
                scenes.CurGameScene = scene;
            }
        }

        /// <summary>
        /// Litter and a knowledge bottle from their prefabs, placed ahead of the swimming player:
        /// swimming into the litter's trigger picks it up, into the bottle's opens it (its loading
        /// panel). With another panel on top the litter stays, and staying inside it sends nothing
        /// more: it is picked up when swum into again.
        /// </summary>
        [Fact]
        public void SwimmingIntoLitterPicksItUpAndIntoABottleOpensIt()
        {
            GlobalconfigMgr.instance.LoadDataFile(Path.Combine(Player.FindRepoRoot(), "StreamingAssets/OceanGame/CopyFiles/DataConfig") + "/", null);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().AddRoleData(new COMMON.Surface { RoleId = 1, Name = "me", Job = 1 });
            var ui = new GameObject("UIManager");
            ui.SetActive(false);
            TSingletonM<UIManager>.m_instance = ui.AddComponent<UIManager>();
            var picked = new List<GarbageItem>();
            Action<GarbageItem> onPick = picked.Add;
            EventDispatcher.AddEventListener("CollectGarbage", onPick);
            try
            {
                Set(OceanWorldManager.GetInstance(), "m_myselfEntity", m_player);
                File.WriteAllText(Path.Combine(m_dir, "items"), string.Empty);
                AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(m_dir, "items"));
                var litter = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>("GarbageItem"));
                litter.transform.position = new Vector3(0, 0, 8);
                var bottle = UnityEngine.Object.Instantiate(bundle.LoadAsset<GameObject>("KnowledgeItem"));
                bottle.transform.position = new Vector3(0, 0, 14);
                bottle.AddComponent<KnowledgeItem>();
                m_player.ChangeMotionState("SWIMMING");
                void Swim(float z)
                {
                    m_player.CharacterCtrl.Move(new Vector3(0, 0, z));
                    PlayerLoop.Advance(0.1f);
                    PlayerLoop.RunFrame();
                }

                Set(TSingletonM<UIManager>.m_instance, "m_tvNeedTopPanel", PanelType.ShopPanel);
                Swim(3);
                Set(TSingletonM<UIManager>.m_instance, "m_tvNeedTopPanel", PanelType.OceanPanel);
                Swim(0);
                Assert.True(litter.activeSelf);
                Swim(-3);
                Swim(3);
                Assert.False(litter.activeSelf);
                Assert.Equal(new[] { litter.GetComponent<GarbageItem>() }, picked);
                Assert.Empty(m_shown);
                Swim(6);
                Assert.False(bottle.activeSelf);
                Assert.Equal(new[] { PanelType.KnowledgeLoadPanel }, m_shown);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("CollectGarbage", onPick);
                TSingletonM<UIManager>.m_instance = null;
                GlobalconfigMgr.instance.Release();
            }
        }
    }

    /// <summary>
    /// A scene loaded from a bundle has no file here: its objects are made when the code looks
    /// them up. The main camera must then be the ocean camera that the code finds by its tag and
    /// moves, not a new camera at the origin.
    /// </summary>
    public class MainCameraTests : IDisposable
    {
        public MainCameraTests()
        {
            PlayerLoop.Reset();
            UnityEngine.SceneManagement.SceneManager.LoadScene("Ocean001");
            PlayerLoop.RunFrame();
        }

        public void Dispose()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
            PlayerLoop.RunFrame();
            PlayerLoop.Reset();
        }

        [Fact]
        public void AFishInFrontOfTheMovedOceanCameraIsInView()
        {
            // What OceanWorldManager does once the player is made: the camera by its tag, then its controller.
            OceanWorldManager world = OceanWorldManager.GetInstance();
            typeof(OceanWorldManager).GetField("m_myselfEntity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(world, new MyselfEntity { Transform = new GameObject("MyselfPlayer").transform });
            GameObject rig = GameObject.FindGameObjectWithTag("OceanCamera");
            rig.GetComponentInChildren<Camera>();
            OceanCameraController.Init();
            rig.transform.position = new Vector3(100, 0, 0);

            var fish = new FishFlockEntity { Transform = new GameObject("model_clownfish--1--1001").transform };
            fish.Transform.position = new Vector3(100, 0, 10);
            Assert.True(fish.IsInView());
            fish.Transform.position = new Vector3(100, 0, -10);
            Assert.False(fish.IsInView());
            Assert.Equal(new[] { "OceanCamera", "CameraFar" }, Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<Camera>(), c => c.name));
        }
    }
}
