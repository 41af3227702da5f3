/*
 * Action task that calls LevelComplete on the shared GameManager once at start, so its update
 * result only shows whether that manager exists.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks.MotionX
{
    [TaskDescription("Set Level Complete")]
    [TaskCategory("MotionX")]
    public class SetLevelComplete : Action
    {
        public override void OnStart()
        {
            if (GameManager.instance != null) {
                GameManager.instance.LevelComplete();
            }
        }

        public override TaskStatus OnUpdate()
        {
            return (GameManager.instance != null) ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
