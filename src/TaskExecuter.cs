using System.Collections.Generic;

public class TaskExecuter : Singleton<TaskExecuter> {
	private readonly Queue<Task> tasks = new Queue<Task>();

	public void ScheduleTask(Task task) {
		lock (tasks) {
			tasks.Enqueue(task);
		}
	}

	void Update() {
		while (true) {
			Task task;
			lock (tasks) {
				if (tasks.Count == 0) {
					return;
				}
				task = tasks.Dequeue();
			}
			task.Execute();
		}
	}
}
