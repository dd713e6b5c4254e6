/*
 * The Enter, Process and Exit contract for entity states, each call taking the entity and variable
 * arguments.
 */
using UnityEngine;

namespace Entity
{
    public interface IEntityState
    {
        void Enter(EntityParent entity, params object[] args);

        void Process(EntityParent entity, params object[] args);

        void Exit(EntityParent entity, params object[] args);
    }
}
