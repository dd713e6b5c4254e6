/*
 * A component that keeps its own map from notification name to handler delegates. AbsEntity
 * forwards a message to it only while it is enabled. Subclasses add handlers with RegisterMessage,
 * and OnMessage invokes those for the notification in registration order. An override of OnMessage
 * that skips base stops these delegates from running.
 */
using Abs;
using System;
using System.Collections.Generic;

namespace Abs
{
    public class MessageComponent : AbsComponent, Abs.IMessage
    {
        /// <summary>
        /// Each component instance has its own map, separate from the owning entity's handlers.
        /// </summary>
        private Dictionary<string, List<MessageDelegate>> NotifyActionDic = new Dictionary<string, List<MessageDelegate>>();

        public MessageComponent() { }

        public virtual void OnMessage(string notify, IBody body)
        {
            List<MessageDelegate> actionList;
            // A notification with no registered list does nothing.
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


            // Delegate equality keeps the same method on the same target from being registered
            // twice for one name.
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
        public void UnRegisterMessage(string notify,MessageDelegate messageDelegate)
        {
            List<MessageDelegate> actionList;
            if (NotifyActionDic.TryGetValue(notify, out actionList))
            {
                if(actionList.Contains(messageDelegate))
                {
                    // Leaves an empty list in place when its last delegate goes.
                    actionList.Remove(messageDelegate);
                }
                
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Handlers are cleared after the base teardown runs.
            NotifyActionDic.Clear();
        }

    }
}
