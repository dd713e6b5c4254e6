/*
 * Local-move state for a fish in a school: entering only sets the motion state to LOCALMOVE.
 * Process and Exit move nothing.
 */
namespace Entity
{
    /// <summary>
    /// 鱼群中的鱼游向鱼群内新的局部位置
    /// </summary>
    public class FishLocalMove : IEntityState
    {
        public void Enter(EntityParent entity, params object[] args)
        {
            entity.CurrentMotionState = FishMotionStateSet.LOCALMOVE;
        }

        public void Process(EntityParent entity, params object[] args)
        {
        }

        public void Exit(EntityParent entity, params object[] args)
        {
        }
    }
}
