/*
 * Condition task that resolves the CharacterControl once in OnStart, then returns Success on each
 * update while it reports alive and Failure otherwise.
 */
namespace BehaviorDesigner.Runtime.Tasks.MotionX
{
    [TaskCategory("MotionX.Character")]
    [TaskDescription("Is Character alive")]
    public class IsAlive : Conditional
    {
        public SharedGameObject source;
        CharacterControl _source;

        public override void OnStart()
        {
            var go = GetDefaultGameObject(source.Value);
            _source = go.GetComponent<CharacterControl>();
        }

        public override TaskStatus OnUpdate()
        {
            // A target without a CharacterControl yields Failure instead of an exception.
            if (_source == null) {
                return TaskStatus.Failure;
            }
            return _source.IsAlive() ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
            source = null;
        }
    }
}
