using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Entity;

namespace TaskSchdlr
{
    /// <summary>
    /// The program's scheduled tasks, in the Task Scheduler folder PATH_FOLDER, made and read
    /// through schtasks.exe. A hardware-scan task runs this program's start with
    /// "WMI DiagController RunHardwareScan".
    /// </summary>
    public static class Task
    {
        public const string PATH_FOLDER = @"\LORRILIA\";
        public const string TASK_HW_SCAN = "LORRILIAHardwareScan";
        public const string TASK_HW_SCAN_POSTPONE = TASK_HW_SCAN + "Postpone";
        public const string TASK_FIRST_HW_SCAN = "LORRILIAFirstHardwareScan";
        public const string TASK_3_REBOOTS_COUNT = "LORRILIA3RebootsCount";
        public const string TASK_72_HOURS = "LORRILIA72Hours";
        private const string TASK_TVSU = "TVSUSoftwareUpdate";

        /// <summary>The hardware scan on a schedule, or once at the given time when postponed.</summary>
        public static void CreateHWSchedule(ScheduleFrequency frequency, DateTime start, bool postpone)
        {
            Create(postpone ? TASK_HW_SCAN_POSTPONE : TASK_HW_SCAN, Call("DiagController RunHardwareScan"), Schedule(frequency), start);
        }

        public static void CreateHWSchedule(ScheduleFrequency frequency, string startDateTime)
        {
            CreateHWSchedule(frequency, DateTime.Parse(startDateTime, CultureInfo.InvariantCulture), false);
        }

        public static void CreateTVSUSchedule(ScheduleFrequency frequency, string startDateTime, string path)
        {
            Create(TASK_TVSU, path, Schedule(frequency), DateTime.Parse(startDateTime, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The default weekly hardware scan, unless there is a hardware-scan task already; the
        /// tasks that wait to make it are then no longer needed.
        /// </summary>
        public static void CreateFirstHWSchedule()
        {
            if (GetTaskInformation(PATH_FOLDER, TASK_HW_SCAN) == null)
                CreateHWSchedule(ScheduleFrequency.Weekly, DateTime.Now, false);
            foreach (string task in new[] { TASK_FIRST_HW_SCAN, TASK_3_REBOOTS_COUNT, TASK_72_HOURS })
                RemoveTask(task, PATH_FOLDER);
        }

        public static void CreateFirstTVSUSchedule(string path)
        {
            Create(TASK_TVSU, path, Schedule(ScheduleFrequency.Weekly), DateTime.Now);
        }

        /// <summary>At the next logon, makes the default hardware scan (CreateFirstHWSchedule).</summary>
        public static void AddTaskToCreateDefaultHardwareScanTask()
        {
            Create(TASK_FIRST_HW_SCAN, Call("WMIController CreateFirstHWSchedule"), "ONLOGON", null);
        }

        /// <summary>At the next start of Windows, makes the default hardware scan.</summary>
        public static void CreateRebootTask()
        {
            Create(TASK_3_REBOOTS_COUNT, Call("WMIController CreateFirstHWSchedule"), "ONSTART", null);
        }

        /// <summary>Three days from now, makes the default hardware scan.</summary>
        public static void Create3DaysTask()
        {
            Create(TASK_72_HOURS, Call("WMIController CreateFirstHWSchedule"), "ONCE", DateTime.Now.AddHours(72));
        }

        /// <summary>Moves the hardware scan to the first run of its schedule that is still to come.</summary>
        public static void HWScanReschedule(DateTime currentSchedule, int frequency)
        {
            ScheduleFrequency schedule = (ScheduleFrequency)frequency;
            DateTime next = currentSchedule;
            while (next <= DateTime.Now && schedule != ScheduleFrequency.None)
                next = schedule == ScheduleFrequency.Daily ? next.AddDays(1) : schedule == ScheduleFrequency.Weekly ? next.AddDays(7) : next.AddMonths(1);
            CreateHWSchedule(schedule, next, false);
        }

        /// <summary>Removes a task, or the whole folder when the name is empty; false when there is none.</summary>
        public static bool RemoveTask(string taskName, string folder)
        {
            return SchTasks(out _, "/Delete", "/TN", folder + taskName, "/F") == 0;
        }

        /// <summary>
        /// The task's fields as schtasks /Query lists them, plus "Enabled" ("True" or "False");
        /// null when there is no such task.
        /// </summary>
        public static Dictionary<string, string> GetTaskInformation(string folder, string taskName)
        {
            if (SchTasks(out string output, "/Query", "/TN", folder + taskName, "/FO", "LIST", "/V") != 0)
                return null;
            Dictionary<string, string> info = output.Split('\n').Where(line => line.Contains(':'))
                .Select(line => line.Split(':', 2)).ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
            info["Enabled"] = (info.GetValueOrDefault("Scheduled Task State") == "Enabled").ToString();
            return info;
        }

        private static string Schedule(ScheduleFrequency frequency)
        {
            return frequency == ScheduleFrequency.Daily ? "DAILY" : frequency == ScheduleFrequency.Weekly ? "WEEKLY" : frequency == ScheduleFrequency.Montly ? "MONTHLY" : "ONCE";
        }

        private static string Call(string call)
        {
            return "\"" + Path.Combine(AppContext.BaseDirectory, "LorriliaService32") + "\" WMI " + call;
        }

        private static void Create(string name, string command, string schedule, DateTime? start)
        {
            var args = new List<string> { "/Create", "/TN", PATH_FOLDER + name, "/TR", command, "/SC", schedule, "/F" };
            if (start != null)
                args.AddRange(new[] { "/SD", start.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), "/ST", start.Value.ToString("HH:mm", CultureInfo.InvariantCulture) });
            if (SchTasks(out string output, args.ToArray()) != 0)
                throw new InvalidOperationException(output);
        }

        private static int SchTasks(out string output, params string[] args)
        {
            var start = new ProcessStartInfo("schtasks.exe") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            args.ToList().ForEach(start.ArgumentList.Add);
            using (Process process = Process.Start(start))
            {
                output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
