// Stand-in for Behavior Designer's runtime: the task base classes, status and attributes the tasks use.
// A behaviour tree owned by a GameObject runs each task: OnStart, then OnUpdate each tick.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class SharedGameObject
	{
		public GameObject Value;
	}
}

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus { Failure, Success }

	public abstract class Task
	{
		// The GameObject that owns the tree
		public GameObject gameObject;

		protected GameObject GetDefaultGameObject(GameObject go) { return go ?? gameObject; }

		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
		public virtual void OnReset() { }
	}

	public abstract class Conditional : Task { }
	public abstract class Action : Task { }

	public class TaskCategoryAttribute : Attribute
	{
		public TaskCategoryAttribute(string category) { }
	}

	public class TaskDescriptionAttribute : Attribute
	{
		public TaskDescriptionAttribute(string description) { }
	}
}
