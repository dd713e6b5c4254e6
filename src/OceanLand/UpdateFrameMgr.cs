/*
 * Keeps a list of callbacks and calls each one on every OnUpdate, in registration order;
 * OceanLandBehaviour drives it from Update.
 */
using System;
using System.Collections.Generic;
using Abs;

namespace OceanLand
{
    /// <summary>
    /// 每帧调用注册的方法
    /// </summary>
    public class UpdateFrameMgr : ILifecyle
    {
        private List<Action> m_updateFrameList = new List<Action>();

        public void Init()
        {
        }

        public void Destroy()
        {
            m_updateFrameList.Clear();
        }

        public void RegisterUpdateFrame(Action updateFrame)
        {
            // A delegate already in the list is ignored, so registering it twice still calls it
            // once per frame.
            if (!m_updateFrameList.Contains(updateFrame))
            {
                m_updateFrameList.Add(updateFrame);
            }
        }

        public void OnUpdate()
        {
            // Count is re-read on each pass, so a callback added during the loop runs in the same
            // frame.
            for (int i = 0; i < m_updateFrameList.Count; i++)
            {
                m_updateFrameList[i]();
            }
        }
    }
}
