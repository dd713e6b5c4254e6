/*
 * Builds a bare player and an ocean camera, puts them into the singletons the game reads, and
 * checks what the camera and the player's states do when the ocean panel passes arrow input or the
 * player watches a creature. The constructor writes private fields through reflection so
 * OceanWorldManager returns this player and OceanCameraController uses this camera, then puts the
 * camera into WatchMyselfEntity. Dispose clears both fields and destroys the objects, so no test
 * sees another's destroyed camera. Panel requests are captured from the ShowUIPanel event.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core;
using proxy;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The ocean camera around the player at rest, the way the ocean panel and the entity states
    /// drive it; the player is a MyselfEntity without a model.
    /// </summary>
    public class OceanCameraTests : IDisposable
    {
        readonly MyselfEntity m_me = new MyselfEntity();
        readonly OceanCameraController m_camera;
        readonly List<KeyValuePair<PanelType, UIData>> m_shown = new List<KeyValuePair<PanelType, UIData>>();

        public OceanCameraTests()
        {
            TSingleton<ProxyManager>.GetInstance().InitProxy();
            // Registers the player's role (id 1, job 1) with RoleDataProxy after the proxies are
            // initialised.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().AddRoleData(new COMMON.Surface { RoleId = 1, Name = "me", Job = 1 });
            m_me.GameObject = new GameObject("MyselfPlayer");
            m_me.Transform = m_me.GameObject.transform;
            m_me.MecanimBehaviour = m_me.GameObject.AddComponent<MecanimBehaviour>();
            m_me.MecanimBehaviour.m_animator = m_me.GameObject.AddComponent<Animator>();
            m_me.CurrentMotionState = "FLOAT";
            // Writes the private field so OceanWorldManager returns this entity as the player.
            typeof(OceanWorldManager).GetField("m_myselfEntity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(OceanWorldManager.GetInstance(), m_me);

            // The scene's OceanCamera, set up as OceanCameraController.Init does.
            GameObject go = new GameObject("OceanCamera");
            // A child named CameraFar under the camera, as the scene's camera has.
            new GameObject("CameraFar").transform.SetParent(go.transform);
            m_camera = go.AddComponent<OceanCameraController>();
            m_camera.viewCollisionComponent = new ViewCollisionComponent();
            m_camera.viewCollisionComponent.Initialize(go.transform, 0);
            // Makes this controller the static instance; Dispose sets it back to null.
            typeof(OceanCameraController).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, m_camera);
            m_camera.ResetCameraLookAtPlayer();
            m_camera.ChangeMotionState(CameraStates.WatchMyselfEntity, m_me);
            EventDispatcher.AddEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShow);
        }

        public void Dispose()
        {
            EventDispatcher.RemoveEventListener<PanelType, UIData>(UIEventsType.ShowUIPanel, OnShow);
            typeof(OceanCameraController).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(OceanWorldManager).GetField("m_myselfEntity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(OceanWorldManager.GetInstance(), null);
            UnityEngine.Object.DestroyImmediate(m_me.GameObject);
            UnityEngine.Object.DestroyImmediate(m_camera.gameObject);
            UnityEngine.Object.DestroyImmediate(OceanWorldManager.GetInstance().gameObject);
            TSingleton<ProxyManager>.GetInstance().OnDestory();
        }

        void OnShow(PanelType type, UIData data) => m_shown.Add(new KeyValuePair<PanelType, UIData>(type, data));

        [Fact]
        public void ArrowsAtRestTurnTheViewAroundThePlayer()
        {
            // One frame settles the camera on the player before the yaw is read.
            PlayerLoop.RunFrame();
            Assert.Equal(0f, m_camera.transform.eulerAngles.y, 2);

            // A held left arrow, as OceanPanel's TV key handler passes it on each frame.
            OceanPanel panel = new OceanPanel();
            for (int i = 0; i < 10; i++)
            {
                // One call per frame; -1 on x turns the view left.
                panel.__OnRotation(new Vector2(-1f, 0));
                PlayerLoop.RunFrame();
            }

            Assert.Equal("RotateWatchTarget", m_me.CurrentMotionState);
            Assert.Equal(CameraStates.RotateWatchTarget, m_camera.CurrentMotionState);
            Transform view = m_camera.transform;
            // Ten frames of -1 lower the yaw by 10 × MouseXSensitivity, and eulerAngles.y wraps
            // into 0–360, so a sensitivity of 2 would read 340.
            Assert.Equal(360f - 10 * m_camera.MouseXSensitivity, view.eulerAngles.y, 2);
            // It stays at its distance from the player and looks at it.
            Assert.Equal(m_camera.NormalDistance.magnitude, Vector3.Distance(view.position, m_me.Transform.position), 2);
            // The view must point within 0.1° of straight at the player.
            Assert.True(Vector3.Angle(view.forward, m_me.Transform.position - view.position) < 0.1f, "the view left the player");
        }

        [Fact]
        public void WatchingACreatureShowsItsLessonInPlaceOfTheOceanPanel()
        {
            FishFlockEntity fish = new FishFlockEntity();
            fish.GameObject = new GameObject("clownfish");
            fish.Transform = fish.GameObject.transform;
            // 5 units ahead of the player, whose object sits at the origin.
            fish.Transform.position = new Vector3(0, 0, 5);

            m_me.WatchCreature(fish);

            Assert.Equal("Learning", m_me.CurrentMotionState);
            Assert.Equal(CameraStates.MoveToTargetFish, m_camera.CurrentMotionState);
            // Exactly one lesson panel may be requested; its data carries the fish and lists the
            // ocean panel to hide.
            KeyValuePair<PanelType, UIData> lesson = Assert.Single(m_shown, s => s.Key == PanelType.OceanLearnPanel);
            Assert.Same(fish, lesson.Value.data[0]);
            Assert.Contains(PanelType.OceanPanel, lesson.Value.needHidePanelList);
        }
    }
}
