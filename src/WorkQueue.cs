using System;
using System.Collections.Generic;

public class WorkQueue
{
	private readonly Queue<Action> tasks = new Queue<Action>();

	public void AddTask(Action action)
	{
		lock (tasks)
		{
			tasks.Enqueue(action);
		}
	}

	public Action GetTask()
	{
		lock (tasks)
		{
			return tasks.Count > 0 ? tasks.Dequeue() : null;
		}
	}
}
