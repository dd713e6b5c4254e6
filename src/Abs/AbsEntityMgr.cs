/*
 * A manager owns entities keyed by a unique id, and also indexes each one under exactly one named
 * group. AddEntity assigns the id, runs Init and registers the entity in both dictionaries.
 * OnUpdate ticks live entities and collects dead ones into TempRemove, then removes and destroys
 * them once the loop has ended. The notify methods route a message to one entity, one group, or
 * every entity.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Abs
{
    /// <summary>
    /// 游戏实体数据父类
    /// </summary>
    public abstract class AbsEntityMgr : ILifecyle,IFiexUpdate,IUpdate
    {
        protected bool isUpdate = true;

        protected AbsEntityMgr()
        {

        }

        public bool IsUpdate
        {
            get { return isUpdate; }
            set { isUpdate = value; }
        }

        /// <summary>
        /// Static, so ids are unique across all manager instances; the first entity created
        /// anywhere gets 1.
        /// </summary>
        protected static EntityIdMgr EntityIdMgr = new EntityIdMgr();

        /// <summary>
        /// 缓存所有创建的实体
        /// </summary>
        protected Dictionary<int, AbsEntity> EntitysDic = new Dictionary<int, AbsEntity>();


        /// <summary>
        /// 按组加载的实体缓存
        /// </summary>
        protected Dictionary<string, Dictionary<int, AbsEntity>> EntityGroupDic = new Dictionary<string, Dictionary<int, AbsEntity>>();

        /// <summary>
        /// 临时移除列表
        /// </summary>
        protected List<AbsEntity> TempRemove = new List<AbsEntity>();

        public virtual void Init()
        {

        }
        public virtual void Destroy()
        {
            // Every entity is destroyed before both indexes are cleared.
            foreach (var entityCache in EntitysDic)
            {
                if (entityCache.Value != null)
                {
                    entityCache.Value.Destroy();
                }
            }
            EntityGroupDic.Clear();
            EntitysDic.Clear();
        }


        /// <summary>
        /// The fixed update does not check IsUpdate or TrackObj, so it never removes entities.
        /// </summary>
        public void OnFiexUpdate(float deltaTime)
        {
            foreach (var entityCache in EntitysDic)
            {
                if (entityCache.Value != null)
                {
                    entityCache.Value.OnFiexUpdate(deltaTime);
                }
            }
        }

        public void OnUpdate(float deltaTime)
        {
            TempRemove.Clear();
            foreach (var entityCache in EntitysDic)
            {
                if (entityCache.Value != null)
                {
                    // An entity with no EntityData is ticked while IsUpdate is true. If it has
                    // EntityData with a null TrackObj, or IsUpdate is false, it is queued for
                    // removal. So setting IsUpdate to false ends the entity, and does not just
                    // pause it.
                    if ((entityCache.Value.EntityData == null || entityCache.Value.EntityData.TrackObj != null) && entityCache.Value.IsUpdate)
                    {
                        entityCache.Value.OnUpdate(deltaTime);
                    }
                    else
                    {
                        TempRemove.Add(entityCache.Value);
                    }
                }
            }

            // Removal happens after the foreach because changing EntitysDic during enumeration
            // would invalidate the enumerator.
            for (int i = 0; i < TempRemove.Count; i++)
            {
                var entity = TempRemove[i];
                RemoveEntity(entity);
            }
        }

        /// <summary>
        /// 向当前的管理类之中添加一个实体类对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="absEntityData"></param>
        /// <returns>返回生成的实体对象的id</returns>
        public T AddEntity<T>(string group, EntityData absEntityData = null) where T : AbsEntity, new()
        {
            T entity = new T();
            // The id is set before Init so Init and RegisterMsgHandler can read it.
            entity.EntityId = EntityIdMgr.Next();
            entity.EntityData = absEntityData;
            entity.Init();

            // The entity is registered only after Init, so NotifyEntity calls made during its Init
            // log an error instead of reaching it.
            EntitysDic.Add(entity.EntityId, entity);

            Dictionary<int, AbsEntity> currGroupDic = null;
            // A group is created on first use; a null group name throws, because Dictionary
            // rejects null keys.
            if (!EntityGroupDic.TryGetValue(group, out currGroupDic))
            {
                currGroupDic = new Dictionary<int, AbsEntity>();
                EntityGroupDic.Add(group, currGroupDic);
            }
            currGroupDic.Add(entity.EntityId, entity);

            return entity;
        }

        /// <summary>
        /// 通知指定的实体
        /// </summary>
        /// <param name="entityId">实体Id</param>
        /// <param name="notify"></param>
        /// <param name="body"></param>
        public void NotifyEntity(int entityId, string notify, IBody body = null)
        {
            AbsEntity entity;
            if (EntitysDic.TryGetValue(entityId, out entity))
            {
                entity.OnMessage(notify, body);
            }
            else
            {
                // An unknown or already removed id only logs an error and does not throw.
                Debug.LogError($"Entity id:{entityId}\t该实体不存在!");
            }

        }

        /// <summary>
        /// 在指定的组之中发送数据
        /// </summary>
        public void NotifyGroup(string notify, string group, IBody body = null)
        {
            Dictionary<int, AbsEntity> currGroupDic = null;
            // An unknown group is silently ignored.
            if (EntityGroupDic.TryGetValue(group, out currGroupDic))
            {
                foreach (var item in currGroupDic)
                {
                    if (item.Value != null)
                    {
                        item.Value.OnMessage(notify, body);
                    }
                }
            }
        }

        /// <summary>
        /// 向全部实体发送数据
        /// </summary>
        /// <param name="notify"></param>
        /// <param name="body"></param>
        public void NotitAllEntity(string notify, IBody body = null)
        {
            foreach (var item in EntitysDic)
            {
                if (item.Value != null)
                {
                    item.Value.OnMessage(notify, body);
                }
            }
        }

        /// <summary>
        /// 移除指定的实体对象
        /// </summary>
        /// <param name="entity"></param>
        private void RemoveEntity<T>(T entity) where T : AbsEntity
        {
            // The entity leaves its group first. It is destroyed only if it was still in
            // EntitysDic, so removing it twice does not destroy it twice.
            RemoveGroupEntiy<T>(entity);

            if (EntitysDic.ContainsKey(entity.EntityId))
            {
                EntitysDic.Remove(entity.EntityId);
                entity.Destroy();
            }

        }

        /// <summary>
        /// 移除组之中的实体对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        private void RemoveGroupEntiy<T>(T entity) where T : AbsEntity
        {
            // Every group is scanned because the entity does not record its group name. The return
            // right after Remove stops the enumeration before the changed dictionary is iterated
            // again.
            foreach (var groupKey in EntityGroupDic.Keys)
            {
                Dictionary<int, AbsEntity> currGroupDic = EntityGroupDic[groupKey];
                foreach (var item in currGroupDic.Values)
                {
                    if (item == entity)
                    {
                        currGroupDic.Remove(item.EntityId);
                        return;
                    }
                }
            }

        }
    }
}
