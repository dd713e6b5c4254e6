/*
 * Idle state for a fish in a school: entering only sets the motion state to IDLE. Process and Exit
 * do nothing.
 */
namespace Entity
{
    /// <summary>
    /// 鱼群中的鱼原地休息
    /// </summary>
    public class FishIdle : IEntityState
    {
        public void Enter(EntityParent entity, params object[] args)
        {
            entity.CurrentMotionState = FishMotionStateSet.IDLE;
        }

        public void Process(EntityParent entity, params object[] args)
        {
        }

        public void Exit(EntityParent entity, params object[] args)
        {
        }
    }
}
