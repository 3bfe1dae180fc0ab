/*
 * Checks the static ErrorLogger's line format and size limit and the CSV files written by
 * BackupLogger, with each test writing into its own new temp folder from NewFolder. Every
 * ErrorLogger test creates the log, writes to it and closes it before reading the file back.
 * BackupLogger is set up through its static LogPath and MapName, which keep their values from one
 * test to the next.
 */
using System;
using System.IO;
using System.Linq;
using Velviza.FRS.Logger;
using Xunit;

namespace Velviza.Tests.Logger
{
    [Collection("ErrorLogger")]
    public class LoggerTests
    {
        private static string NewFolder()
        {
            // The trailing separator matters: the tests build file paths as folder +
            // "ErrorLog.txt" by plain concatenation.
            var folder = Path.Combine(Path.GetTempPath(), "velviza-log-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void FlatLogKeepsEveryErrorForm()
        {
            var folder = NewFolder();
            ErrorLogger.CreateLog(ErrorLogger.FileType.FlatOpenClose, folder);
            ErrorLogger.WriteErrorToLog("plain error");
            ErrorLogger.WriteErrorToLog("formatted {0} of {1}", 3, 7);
            ErrorLogger.WriteErrorToLog("SomeException", "its message", "its stack");
            ErrorLogger.CloseLog();

            var lines = File.ReadAllLines(folder + "ErrorLog.txt");
            // Each overload writes exactly one line: plain text, a format string with its
            // arguments filled in ("formatted 3 of 7"), or the exception name, message and stack
            // joined by commas after the ERROR_LOG tag.
            Assert.Equal(3, lines.Length);
            Assert.EndsWith(",ERROR_LOG,plain error", lines[0]);
            Assert.EndsWith(",ERROR_LOG,formatted 3 of 7", lines[1]);
            Assert.EndsWith(",ERROR_LOG,SomeException,its message,its stack", lines[2]);
            Assert.True(ErrorLogger.IsCreated);
        }

        [Fact]
        public void CircularLogStaysWithinItsLimit()
        {
            var folder = NewFolder();
            const int limit = 400;
            // A 400-byte limit is far smaller than 60 lines, so the Text log has to wrap many
            // times.
            ErrorLogger.CreateLog(ErrorLogger.FileType.Text, folder, limit);
            for (int i = 0; i < 60; i++)
            {
                ErrorLogger.WriteErrorToLog("error number " + i);
            }
            ErrorLogger.CloseLog();

            // The file may go past the limit by at most one line, measured here with a sample line
            // in the date,time,ERROR_LOG,message layout and the longest message written.
            var lineLength = ("01/01/2000,00:00:00:000,ERROR_LOG,error number 59" + Environment.NewLine).Length;
            Assert.True(new FileInfo(folder + "ErrorLog.txt").Length <= limit + lineLength);
            // Wrapping must keep the newest entry.
            Assert.Contains(File.ReadAllLines(folder + "ErrorLog.txt"), l => l.EndsWith("error number 59"));
        }

        [Fact]
        public void CircularLogWithoutLimitIsRefused()
        {
            // A CircularOpen log with a limit of 0 is refused when it is created, not on the first
            // write.
            var ex = Assert.Throws<LoggerException>(() => ErrorLogger.CreateLog(ErrorLogger.FileType.CircularOpen, NewFolder(), 0));
            Assert.Equal("No size limit specified for Logger!", ex.Message);
        }

        [Fact]
        public void BackupCsvHasHeaderAndRows()
        {
            // LogPath must end in a backslash, so the folder's separators are turned into
            // backslashes, including its trailing '/'.
            var folder = NewFolder().Replace('/', '\\');
            BackupLogger.LogPath = folder;
            BackupLogger.MapName = "Trial";
            var identifiers = new[] { new BackUpData("Plot", "101") };
            var traits = new[] { new BackUpData("Height", "42") };
            var extra = new[] { new BackUpData("Rep", "1") };
            BackupLogger.WriteBackUpHeader(identifiers, traits, extra, ",");
            BackupLogger.WriteBackUp(identifiers, traits, extra, ",");

            var lines = File.ReadAllLines(folder + "Trial_backup.csv");
            // The header is Date and Time, then the identifier, trait and extra names in the order
            // the arrays are passed.
            Assert.Equal("Date,Time,Plot,Height,Rep", lines[0]);
            Assert.EndsWith(",101,42,1", lines[1]);
            // Five fields on the data row show that Date and Time are written as two values, with
            // no separator inside either of them.
            Assert.Equal(5, lines[1].Split(',').Length);

            // Another list separator divides the date and the time as well.
            BackupLogger.MapName = "Semicolons";
            BackupLogger.WriteBackUpHeader(identifiers, traits, extra, ";");
            BackupLogger.WriteBackUp(identifiers, traits, extra, ";");
            // With ";" as the separator the row still splits into exactly five fields.
            Assert.Equal(5, File.ReadAllLines(folder + "Semicolons_backup.csv")[1].Split(';').Length);
        }

        [Fact]
        public void BackupPathMustEndInBackslash()
        {
            var ex = Assert.Throws<LoggerException>(() => BackupLogger.LogPath = "/tmp/nobackslash");
            Assert.Equal("Bad path. Must end in \\", ex.Message);
        }
    }
}
