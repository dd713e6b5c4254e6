/*
 * Base class for components: its properties carry the component's data, id, type and owning
 * entity, Init is an empty hook for subclasses, and Destroy switches the component off and drops
 * its references.
 */
using System;

namespace Abs
{
    /// <summary>
    /// 组件抽象类，由实体添加并持有
    /// </summary>
    public abstract class AbsComponent : IComponent
    {
        protected AbsComponent()
        {
        }

        public ComponentData ComponentData { get; set; }

        public int ComponentId { get; set; }

        public Type ComponetType { get; set; }

        public AbsEntity Entity { get; set; }

        public bool Enable { get; set; } = true;

        public virtual void Init()
        {
        }

        /// <summary>
        /// Overrides should call this base so that Enable turns false and the entity and data
        /// references are released.
        /// </summary>
        public virtual void Destroy()
        {
            Enable = false;
            Entity = null;
            ComponentData = null;
        }
    }
}
