using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Runs each task once, delay game seconds after AddTask, unless RemoveTask drops it by its id
    /// first. The queue ticks in the Update of its own object, made on first use.
    /// </summary>
    public class GlobalTaskQueue : SingletonMonoBehaviour<GlobalTaskQueue>
    {
        public delegate void DelegateTask();

        class TaskData
        {
            public long id;
            public float time;
            public DelegateTask task;
        }

        // Ids start at 1, so an id field never set (0) matches no task.
        private static long lastId = 0;
        private List<TaskData> mTaskList = new List<TaskData>();

        public static long AddTask(DelegateTask task, float delay, string name = "")
        {
            TaskData data = new TaskData();
            data.id = ++lastId;
            data.time = Time.time + delay;
            data.task = task;
            Instance.mTaskList.Add(data);
            return data.id;
        }

        public static void RemoveTask(long id)
        {
            Instance.mTaskList.RemoveAll((TaskData t) => { return t.id == id; });
        }

        void Update()
        {
            List<TaskData> dueList = mTaskList.FindAll((TaskData t) => { return t.time <= Time.time; });
            for (int i = 0; i < dueList.Count; i++)
            {
                // A task removed by an earlier task of the same frame does not run.
                if (mTaskList.Remove(dueList[i]))
                {
                    dueList[i].task();
                }
            }
        }
    }
}
