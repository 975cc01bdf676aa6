/*
 * Checks the task registration Autorun performs when TASKSCHEDULER has CreateTaskScheduler=true.
 * Register deletes any earlier task file, writes settings with no companies plus that section and
 * the given schedule, runs Autorun through RunLog and returns the log text. The task is read back
 * as a text file under Tasks, holding its description, logon type, trigger and program. A good
 * schedule also sets the flag to false in the settings; a bad one logs an error, writes no task
 * and keeps the flag.
 */
using System.IO;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class TaskSchedulerTests
    {
        private const string Name = "FenreNix Test";
        /// <summary>
        /// The file is named after the task, so every Register call targets the same file.
        /// </summary>
        private static readonly string TaskFile = PathOf(Path.Combine("Tasks", Name));

        private static string Register(string schedule)
        {
            // Deleting the file first means any file found later was written by this run.
            File.Delete(TaskFile);
            // Companies is left empty, so no company autorun is configured alongside the
            // scheduling step.
            return RunLog(Paths + "[COMPANY]\nCompanies=\n" + $"[TASKSCHEDULER]\nCreateTaskScheduler=true\nName={Name}\nProgram=/opt/fenrenix/FenreNix.exe\nStartDate=01/02/2027\nStartTime=06:30:00\n" + schedule);
        }

        [Fact]
        public void A_start_with_CreateTaskScheduler_registers_the_task_and_clears_the_flag()
        {
            // Mon,Fri become Monday, Friday; 30 minutes and 2 hours become 00:30:00 and 02:00:00;
            // StartDate is read day first and joined with StartTime.
            Register("Frequency=Weekly\nRecurDaysOfWeek=Mon,Fri\nRepeatTaskEvery=30 minutes\nRepeatTaskForDuration=2 hours");

            // The one-hour ExecutionTimeLimit appears even though the schedule sets none.
            Assert.Equal($"Description={Name}\nLogonType=InteractiveToken\n"
                + "Trigger=WeeklyTrigger; DaysOfWeek=Monday, Friday; WeeksInterval=1; Start=2027-02-01 06:30:00; RepetitionInterval=00:30:00; RepetitionDuration=02:00:00; ExecutionTimeLimit=01:00:00\n"
                + "Program=/opt/fenrenix/FenreNix.exe\n", File.ReadAllText(TaskFile).Replace("\r", ""));
            Assert.Contains("CreateTaskScheduler = false", Settings());
        }

        /// <summary>
        /// Units become TimeSpan text, so 3 days gives 3.00:00:00 and 45 minutes gives 00:45:00.
        /// Weekly without RecurDaysOfWeek takes all seven days, and a missing RepeatTaskForDuration
        /// gives a zero duration.
        /// </summary>
        [Theory]
        [InlineData("Frequency=OneTime\nRepeatTaskEvery=2 hours\nRepeatTaskForDuration=3 days",
            "TimeTrigger; Start=2027-02-01 06:30:00; RepetitionInterval=02:00:00; RepetitionDuration=3.00:00:00;")]
        [InlineData("Frequency=Daily\nRecurNumberDays=3\nRepeatTaskEvery=1 hour\nRepeatTaskForDuration=45 minutes",
            "DailyTrigger; DaysInterval=3; Start=2027-02-01 06:30:00; RepetitionInterval=01:00:00; RepetitionDuration=00:45:00;")]
        [InlineData("Frequency=Weekly\nRepeatTaskEvery=15 minutes",
            "WeeklyTrigger; DaysOfWeek=Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday; WeeksInterval=1; Start=2027-02-01 06:30:00; RepetitionInterval=00:15:00; RepetitionDuration=00:00:00;")]
        public void Each_frequency_gives_its_trigger_with_the_repetition_in_its_units(string schedule, string trigger)
        {
            Register(schedule);

            Assert.Contains("Trigger=" + trigger, File.ReadAllText(TaskFile));
        }

        /// <summary>
        /// Monthly is not an accepted frequency, Wed is not an accepted day, and days is not an
        /// accepted unit for RepeatTaskEvery. A free word is not a duration, and Daily without
        /// RecurNumberDays fails with an empty message.
        /// </summary>
        [Theory]
        [InlineData("Frequency=Monthly", "Frequency must contain only one value")]
        [InlineData("Frequency=Weekly\nRecurDaysOfWeek=Mon,Wed", "RecurDaysOfWeek must contain only values")]
        [InlineData("RepeatTaskEvery=2 days", "RepeatTaskEvery is not in the correct format. 2 days")]
        [InlineData("RepeatTaskEvery=1 hour\nRepeatTaskForDuration=forever", "RepeatTaskForDuration is not in the correct format. forever")]
        [InlineData("Frequency=Daily", "")]
        public void A_schedule_that_cannot_be_read_registers_no_task_and_keeps_the_flag(string schedule, string message)
        {
            string log = Register(schedule);

            Assert.Contains("Main : CreateTaskScheduler() : ERROR : " + message, log);
            Assert.False(File.Exists(TaskFile));
            // The flag keeps its original spelling without spaces, which shows the settings file
            // was not rewritten.
            Assert.Contains("CreateTaskScheduler=true", Settings());
        }

        [Fact]
        public void An_existing_task_of_that_name_is_replaced()
        {
            Register("Frequency=OneTime");
            // A second registration under the same name leaves only the daily trigger in the file.
            Register("Frequency=Daily\nRecurNumberDays=1");

            string task = File.ReadAllText(TaskFile);
            Assert.Contains("Trigger=DailyTrigger", task);
            Assert.DoesNotContain("TimeTrigger", task);
        }
    }
}
