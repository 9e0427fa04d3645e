// Stand-in for the Task coroutine helper, which can't be had here: it runs a routine as an engine
// coroutine on a behaviour of its own, which goes away when the routine ends.
using System.Collections;
using UnityEngine;

public class Task
{
	public Task(IEnumerator routine, bool autoStart)
	{
		if (autoStart)
		{
			TaskRunner runner = new GameObject("Task").AddComponent<TaskRunner>();
			runner.StartCoroutine(runner.RunAndRemove(routine));
		}
	}
}

public class TaskRunner : MonoBehaviour
{
	public IEnumerator RunAndRemove(IEnumerator routine)
	{
		while (routine.MoveNext())
		{
			yield return routine.Current;
		}
		Destroy(gameObject);
	}
}
