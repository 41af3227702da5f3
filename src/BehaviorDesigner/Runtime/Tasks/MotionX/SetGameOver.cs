/*
 * Action task that triggers the game-over routine on the shared GameManager when it starts, then
 * succeeds if a manager exists and fails otherwise.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks.MotionX
{
    [TaskCategory("MotionX")]
    [TaskDescription("Set Game Over")]
    public class SetGameOver : Action
    {
        public override void OnStart()
        {
            if (GameManager.instance != null) {
                GameManager.instance.GameOver();
            }
        }

        public override TaskStatus OnUpdate()
        {
            return (GameManager.instance != null) ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
        }
    }
}
