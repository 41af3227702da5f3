/*
 * Condition task that resolves the CharacterControl once in OnStart, then returns Success on each
 * update while the character is idle and Failure otherwise.
 */
namespace BehaviorDesigner.Runtime.Tasks.MotionX
{
    [TaskDescription("Is Character idle")]
    [TaskCategory("MotionX.Character")]
    public class IsIdle : Conditional
    {
        public SharedGameObject source;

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
            return _source.IsIdle() ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
            source = null;
        }

        CharacterControl _source;
    }
}
