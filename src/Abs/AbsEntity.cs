/*
 * An entity holds at most one component per type and a list of handler delegates for each
 * notification name. OnMessage runs the entity's own handlers first, then forwards the same
 * notification to every enabled component that implements IMessage. The fixed and per-frame
 * updates fan out to enabled components in the same way. Init calls the abstract
 * RegisterMsgHandler, so subclasses register their handlers there. Destroy clears handlers,
 * destroys components and sets the id to -1. Component ids come from one static counter shared by
 * all entities.
 */
using System;
using System.Collections.Generic;

namespace Abs
{
    /// <summary>
    /// 基础实体抽象类，用于对游戏中一切事物进行的抽象
    /// </summary>
    public abstract class AbsEntity : IMessage, ILifecyle, IFiexUpdate,IUpdate,IEntity
    {
        protected AbsEntity()
        {
        }

        /// <summary>
        /// Keyed by the exact typeof(T) given to AddComponent, so a subclass stored as itself is
        /// not found by GetComponent of its base type.
        /// </summary>
        private Dictionary<Type, AbsComponent> ComponensDic = new Dictionary<Type, AbsComponent>();

        bool isUpdate = true;
        public bool IsUpdate
        {
            get { return isUpdate; }
            set { isUpdate = value; }
        }

        public EntityData EntityData { get; set; }

        /// <summary>
        /// 实体的id唯一标识
        /// </summary>
        public int EntityId { get; set; }

        /// <summary>
        /// ID生成器
        /// </summary>
        private static ComponetIdMgr componentIdMgr = new ComponetIdMgr();

        /// <summary>
        /// Lists stay in the dictionary even after their last delegate is unregistered one at a
        /// time.
        /// </summary>
        private Dictionary<string, List<MessageDelegate>> NotifyActionDic = new Dictionary<string, List<MessageDelegate>>();


        /// <summary>
        /// 接收到的消息
        /// </summary>
        /// <param name="notify"></param>
        /// <param name="body"></param>
        public void OnMessage(string notify, IBody body)
        {
            List<MessageDelegate> actionList;
            // An unknown notification runs no entity handlers, but components are still offered it
            // below.
            if (NotifyActionDic.TryGetValue(notify, out actionList))
            {
                for (int i = 0; i < actionList.Count; i++)
                {
                    var action = actionList[i];
                    if (action != null)
                    {
                        action(body);
                    }
                    else
                    {
                        // A null entry is dropped from the list instead of being invoked.
                        actionList.RemoveAt(i);
                    }
                }
            }

            // Components receive the message only after all of the entity's own handlers have run.
            foreach (var item in ComponensDic)
            {
                if (item.Value is IMessage && item.Value.Enable)
                {
                    (item.Value as IMessage).OnMessage(notify, body);
                }
            }
        }

        /// <summary>
        /// 注册消息委托
        /// </summary>
        /// <param name="notify"></param>
        /// <param name="messageDelegate"></param>
        public void RegisterMessage(string notify, MessageDelegate messageDelegate)
        {

            List<MessageDelegate> actionList;
            if (!NotifyActionDic.TryGetValue(notify, out actionList))
            {
                actionList = new List<MessageDelegate>();
                NotifyActionDic.Add(notify, actionList);
            }


            // Delegate equality means the same method on the same target is stored only once per
            // notification.
            if (!actionList.Contains(messageDelegate))
            {
                actionList.Add(messageDelegate);
            }
        }

        /// <summary>
        /// 移除消息事件
        /// </summary>
        /// <param name="notify"></param>
        public void UnRegisterMessage(string notify)
        {
            List<MessageDelegate> actionList;
            if (NotifyActionDic.TryGetValue(notify, out actionList))
            {
                // Drops every handler for this name at once; unknown names are ignored.
                NotifyActionDic.Remove(notify);
            }
        }

        /// <summary>
        /// 移除消息事件
        /// </summary>
        /// <param name="notify"></param>
        public void UnRegisterMessage(string notify, MessageDelegate messageDelegate)
        {
            List<MessageDelegate> actionList;
            if (NotifyActionDic.TryGetValue(notify, out actionList))
            {
                // Only the first matching delegate is removed, though duplicates cannot occur
                // because RegisterMessage rejects them.
                if (actionList.Contains(messageDelegate))
                {
                    actionList.Remove(messageDelegate);
                }

            }
        }

        public virtual void Init()
        {
            RegisterMsgHandler();
        }

        public abstract void RegisterMsgHandler();


        public virtual void Destroy()
        {
            // Handlers are cleared before components are destroyed, so no entity handler runs
            // while teardown is in progress.
            NotifyActionDic.Clear();

            foreach (var componet in ComponensDic)
            {
                if (componet.Value != null)
                {
                    componet.Value.Destroy();
                }
            }
            ComponensDic.Clear();


            EntityData = null;
            // -1 marks a destroyed entity; live ids from EntityIdMgr start at 1.
            EntityId = -1;
        }

        /// <summary>
        /// 定帧刷新
        /// </summary>
        /// <param name="deltaTime"></param>
        public virtual void OnFiexUpdate(float deltaTime)
        {
            foreach (var item in ComponensDic)
            {
                if (item.Value is IFiexUpdate && item.Value.Enable)
                {
                    (item.Value as IFiexUpdate).OnFiexUpdate(deltaTime);
                }
            }
        }

        /// <summary>
        /// 每帧刷新
        /// </summary>
        /// <param name="deltaTime"></param>
        public virtual void OnUpdate(float deltaTime)
        {
            foreach (var item in ComponensDic)
            {
                // Unlike the fixed update, the per-frame path also checks each component's own
                // IsUpdate flag.
                if (item.Value is IUpdate)
                {
                    IUpdate update = item.Value as IUpdate;
                    if (update.IsUpdate && item.Value.Enable)
                    {
                        update.OnUpdate(deltaTime);
                    }
                }
            }
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        protected void AddComponent<T>(ComponentData componentData = null) where T : AbsComponent, new()
        {
            Type componentType = typeof(T);
            // Adding a type that is already present is ignored, and the passed componentData is
            // dropped without an error.
            if (!ComponensDic.ContainsKey(componentType))
            {
                // Entity is set before Init so the component can reach its owner during Init. Ids
                // are global: if two entities each add one component, those components get ids 1
                // and 2.
                T componet = new T { ComponentData = componentData, ComponentId = componentIdMgr.Next(), ComponetType = componentType, Entity = this };
                componet.Init();
                // The component joins the dictionary only after Init, so messages the entity sends
                // during that Init do not reach it.
                ComponensDic.Add(componentType, componet);
            }
        }

        /// <summary>
        /// 移除组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        protected void RemoveComponet<T>() where T : AbsComponent
        {
            System.Type componetType = typeof(T);
            AbsComponent component = null;
            if (ComponensDic.TryGetValue(componetType, out component))
            {
                // The component is destroyed before its entry is removed; an absent type does
                // nothing.
                component.Destroy();
                ComponensDic.Remove(componetType);
            }
        }

        /// <summary>
        /// 向组件发送消息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="notify"></param>
        /// <param name="body"></param>
        protected void NotifyComponent<T>(string notify, IBody body) where T : IMessage
        {
            Type componentType = typeof(T);

            AbsComponent absComponet;
            // T only has to implement IMessage, so if T is an interface no component is stored
            // under it and nothing is sent.
            ComponensDic.TryGetValue(componentType, out absComponet);

            if (absComponet != null && absComponet.Enable)
            {
                var notifyModule = absComponet as IMessage;

                notifyModule.OnMessage(notify, body);
            }
        }

        /// <summary>
        /// 获取组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected T GetComponent<T>() where T : AbsComponent
        {
            var componentType = typeof(T);
            AbsComponent absComponet;
            ComponensDic.TryGetValue(componentType, out absComponet);
            // Returns null when no component of exactly type T was added.
            var result = absComponet as T;
            return result;
        }

    }
}
