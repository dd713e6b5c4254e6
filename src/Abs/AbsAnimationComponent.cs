/*
 * Component base that finds the Animator on the entity's tracked GameObject during Init;
 * ChangeState currently does nothing.
 */
using Abs;
using UnityEngine;

namespace Abs
{
    public abstract class AbsAnimationComponent: MessageComponent
    {

        protected AbsAnimationComponent() { }
        private Animator Animator { get; set; }

        public override void Init()
        {
            base.Init();
            // Needs Entity and its EntityData set before Init, which AbsEntity.AddComponent does.
            Animator = (Entity.EntityData.TrackObj as GameObject).GetComponent<Animator>();
        }


        public override void Destroy()
        {
            base.Destroy();
        }

        public void ChangeState(string name)
        {
        }
    }
}
