// Stand-in for the Windows Task Scheduler service, a host these machines lack (the real client only
// talks to that service). A registered task is kept as a text file named after it in the folder Tasks
// beside the program, listing its description, logon type, triggers and the action's program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskLogonType
    {
        None,
        Password,
        InteractiveToken
    }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    public class TaskService : IDisposable
    {
        public static TaskService Instance { get; } = new TaskService();

        internal static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tasks");

        public TaskFolder RootFolder { get; } = new TaskFolder();

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        public Task GetTask(string name)
        {
            string path = Path.Combine(Folder, name);
            return File.Exists(path) ? new Task(name, File.ReadAllText(path)) : null;
        }

        public void Dispose()
        {
        }
    }

    public class Task
    {
        internal Task(string name, string definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; }
        public string Definition { get; }
    }

    public class TaskFolder
    {
        public void DeleteTask(string name, bool exceptionOnNotExists)
        {
            string path = Path.Combine(TaskService.Folder, name);
            if (!File.Exists(path) && exceptionOnNotExists)
            {
                throw new FileNotFoundException("No task named " + name);
            }
            File.Delete(path);
        }

        public Task RegisterTaskDefinition(string name, TaskDefinition definition)
        {
            Directory.CreateDirectory(TaskService.Folder);
            string text = definition.ToString();
            File.WriteAllText(Path.Combine(TaskService.Folder, name), text);
            return new Task(name, text);
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TriggerCollection Triggers { get; } = new TriggerCollection();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();

        public override string ToString()
        {
            var text = new StringBuilder();
            text.AppendLine("Description=" + RegistrationInfo.Description);
            text.AppendLine("LogonType=" + Principal.LogonType);
            foreach (var trigger in Triggers)
            {
                text.AppendLine("Trigger=" + trigger);
            }
            foreach (var action in Actions)
            {
                text.AppendLine("Program=" + action.Path);
            }
            return text.ToString();
        }
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskLogonType LogonType { get; set; }
    }

    public class TriggerCollection : List<Trigger>
    {
        public T Add<T>(T trigger) where T : Trigger
        {
            base.Add(trigger);
            return trigger;
        }
    }

    public class RepetitionPattern
    {
        public TimeSpan Interval { get; set; }
        public TimeSpan Duration { get; set; }
    }

    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; }
        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
        public TimeSpan ExecutionTimeLimit { get; set; }

        protected abstract string Schedule { get; }

        public override string ToString()
        {
            // The stub writes this fixed key=value listing into the task file; the library's
            // Trigger.ToString returns a readable description of the schedule instead.
            return $"{GetType().Name}; {Schedule}Start={StartBoundary:yyyy-MM-dd HH:mm:ss}; RepetitionInterval={Repetition.Interval}; RepetitionDuration={Repetition.Duration}; ExecutionTimeLimit={ExecutionTimeLimit}";
        }
    }

    public class TimeTrigger : Trigger
    {
        protected override string Schedule => "";
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short daysInterval)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; set; }

        protected override string Schedule => $"DaysInterval={DaysInterval}; ";
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek, short weeksInterval)
        {
            DaysOfWeek = daysOfWeek;
            WeeksInterval = weeksInterval;
        }

        public DaysOfTheWeek DaysOfWeek { get; set; }
        public short WeeksInterval { get; set; }

        protected override string Schedule => $"DaysOfWeek={DaysOfWeek}; WeeksInterval={WeeksInterval}; ";
    }

    public class ExecAction
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            // The arguments and working directory are dropped here, unlike the library's
            // ExecAction, which keeps them as Arguments and WorkingDirectory; so the task file
            // names only the program.
            Path = path;
        }

        public string Path { get; }
    }
}
