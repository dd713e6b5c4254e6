/*
 * Lets a screen be split into sub-screens: a ComposeUI keeps at most one SubUI per concrete type,
 * created during Init by the subclass's AddSubUI, and forwards its lifecycle calls to them. Init
 * runs the base setup, then registration, then each sub-screen's Init and AddNotify. Destroy,
 * AddNotify, RemoveNotify and OnUpdate call the base first and then each sub-screen, and OnUpdate
 * skips sub-screens whose IsUpdate is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 复合UI，里面可以包含多个子UI
    /// </summary>
    public abstract class ComposeUI : UIBase
    {
        /// <summary>
        /// 子UI容器，一些子UI
        /// </summary>
        private Dictionary<Type, SubUI> SubUIDic = new Dictionary<Type, SubUI>();

        /// <summary>
        /// 注册一个子Ui，在其他地方像使用管理器一样调用
        /// </summary>
        protected void RegisterSubUI<T>() where T : SubUI
        {
            Type t = typeof(T);
            if (!SubUIDic.ContainsKey(t))
            {
                // Activator passes this composite's Transform to the constructor, so each SubUI
                // subclass needs a public constructor taking one Transform. Registering the same
                // type twice throws instead of replacing the first instance.
                SubUIDic.Add(t, (SubUI)Activator.CreateInstance(t, new object[] { this.Transform }));
            }
            else
            {
                throw new Exception(string.Format("{0} has Add!", t));
            }
        }

        /// <summary>
        /// 获取子Ui
        /// </summary>
        protected T RetriveSubUI<T>() where T : SubUI
        {
            Type t = typeof(T);
            if (SubUIDic.ContainsKey(t))
            {
                // Lookup is by the exact type T, so asking for an unregistered type, or for a base
                // type of a registered one, throws.
                return (T)SubUIDic[t];
            }
            throw new Exception(string.Format("{0} not register!", t));
        }


        /// <summary>
        /// 加载预设，子类重写如果注册子ui，那么必须调用基类；而且基类方法要在最后调用。
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            // Subclasses register here. A sub-screen registered after Init returns gets no Init or
            // AddNotify call from this method.
            AddSubUI();
            foreach (SubUI ui in SubUIDic.Values)
            {
                ui.Init();
            }
            // The base registered listeners before any sub-screen existed, so sub-screens
            // register theirs here.
            foreach (SubUI ui in SubUIDic.Values)
            {
                ui.AddNotify();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Sub-screens are destroyed after the base but stay in the dictionary.
            foreach (SubUI ui in SubUIDic.Values)
            {
                ui.Destroy();
            }
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            foreach (SubUI ui in SubUIDic.Values)
            {
                ui.AddNotify();
            }
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            foreach (SubUI ui in SubUIDic.Values)
            {
                ui.RemoveNotify();
            }
        }



        /// <summary>
        /// 刷新
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            foreach (SubUI ui in SubUIDic.Values)
            {
                // IsUpdate starts false, so a sub-screen receives OnUpdate only after it sets the
                // flag.
                if (ui.IsUpdate)
                    ui.OnUpdate(deltaTime);
            }
        }

        public abstract void AddSubUI();
    }

    /// <summary>
    /// 子ui，继承此类，进入引用其他信息，一些共享的信息
    /// 这个类的方法由父类去处理和调用
    /// </summary>
    public abstract class SubUI
    {
        public SubUI(Transform root)
        {
            RootTrans = root;
        }

        public Transform RootTrans { get; private set; }

        public bool IsUpdate { get; set; }

        public abstract void Init();
        public abstract void Destroy();

        public virtual void OnUpdate(float deltaTime)
        { }
        /// <summary>
        /// 添加事件监听
        /// </summary>
        public virtual void AddNotify()
        {

        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        public virtual void RemoveNotify()
        {

        }
    }
}
