/*
 * Appends one delimited line per call to the file LogPath + MapName + "_backup.csv".
 * WriteBackUpHeader writes the Date and Time resource strings, then the Name of every identifier,
 * trait and additional item. WriteBackUp writes the current timestamp, then their Data values in
 * the same order. Columns line up only if both methods get arrays of the same order and length.
 * LogPath and MapName are shared static settings that must be set before either write. Each write
 * opens the file, appends one line and closes it again.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Velviza.FRS.Logger
{
	public static class BackupLogger
	{
		/// <summary>
		/// The file name is appended to this folder directly, so the setter requires a trailing
		/// backslash.
		/// </summary>
		private static string _logPath;

		private static readonly ResourceManager ResMan = new ResourceManager("Velviza.FRS.Logger.Properties.Resources", Assembly.GetExecutingAssembly());

		public static string LogPath
		{
			get { return _logPath; }

			set
			{
				// The value is stored before the check, so a rejected path stays in LogPath after
				// the exception; a null value throws on Length.
				_logPath = value;
				if (_logPath.Length != 0 && _logPath[_logPath.Length - 1] != '\\') throw new LoggerException(ResMan.GetString("BadPathString"));
				if (!Directory.Exists(_logPath)) Directory.CreateDirectory(_logPath);
			}
		}

		public static void ResetBackupLogger()
		{
			// Sets the field directly, bypassing the setter's checks; every write then throws
			// until both settings are given again.
			_logPath = string.Empty;
			MapName = string.Empty;
		}

		public static string MapName { get; set; }

		public static void WriteBackUpHeader(BackUpData[] identifiers, BackUpData[] traits, BackUpData[] additionalData, string seperator)
		{
			var fileStream = OpenOrCreateFile(out var streamWriter);
			var headerBuilder = new StringBuilder();
			headerBuilder.Append(ResMan.GetString("DateString") + seperator +
								 ResMan.GetString("TimeString") + seperator);

			foreach (var identifier in identifiers)
			{
				headerBuilder.Append(identifier.Name + seperator);
			}

			foreach (var trait in traits)
			{
				headerBuilder.Append(trait.Name + seperator);
			}

			foreach (var data in additionalData)
			{
				headerBuilder.Append(data.Name + seperator);
			}

			// Trim removes the separator's first character and spaces from both ends, which drops
			// the separator left after the last column.
			streamWriter.WriteLine(headerBuilder.ToString().Trim(seperator[0], ' '));
			CloseFile(fileStream, streamWriter);
		}

		public static void WriteBackUp(BackUpData[] identifiers, BackUpData[] traits, BackUpData[] additionalData, string seperator)
		{
			var fileStream = OpenOrCreateFile(out var streamWriter);
			var dataBuilder = new StringBuilder();
			// The timestamp's commas are swapped for the separator to fill the date and time columns.
			dataBuilder.Append(GetDateTime().Replace(",", seperator));

			foreach (var identifier in identifiers)
			{
				dataBuilder.Append(identifier.Data + seperator);
			}

			foreach (var trait in traits)
			{
				dataBuilder.Append(trait.Data + seperator);
			}

			foreach (var data in additionalData)
			{
				dataBuilder.Append(data.Data + seperator);
			}

			// Because every trailing separator is trimmed, empty Data values at the end leave the
			// row with fewer fields than the header.
			streamWriter.WriteLine(dataBuilder.ToString().Trim(seperator[0], ' '));
			CloseFile(fileStream, streamWriter);
		}

		private static FileStream OpenOrCreateFile(out StreamWriter streamWriter)
		{
			if (string.IsNullOrEmpty(LogPath)) throw new LoggerException(ResMan.GetString("NoLocationSetExceptionString"));
			if (string.IsNullOrEmpty(MapName)) throw new LoggerException(ResMan.GetString("NoMapNameSpecifiedString"));
			// An existing file opens in Append mode, which is write-only and starts at the end; a
			// missing one is created.
			var fileStream = File.Exists(_logPath + MapName + "_backup.csv")
				? File.Open(_logPath + MapName + "_backup.csv", FileMode.Append, FileAccess.Write)
				: File.Open(_logPath + MapName + "_backup.csv", FileMode.OpenOrCreate, FileAccess.ReadWrite);
			// The caller owns both objects and must pass them to CloseFile.
			streamWriter = new StreamWriter(fileStream);
			return fileStream;
		}

		private static void CloseFile(Stream fileStream, TextWriter streamWriter)
		{
			// Closing the writer first flushes its buffered line; StreamWriter.Close also closes
			// the stream, so the second Close adds nothing.
			streamWriter.Close();
			fileStream.Close();
		}

		private static string GetDateTime()
		{
			// Builds "MM/dd/yyyy,HH:mm:ss:fff," from local time on a 24-hour clock, for example
			// "09:05:03:042" for 9:05:03 and 42 ms; WriteBackUp turns both commas into separators.
			var theTime = System.DateTime.Now;
			var dayValue = theTime.Day.ToString();

			if (dayValue.Length == 1)
			{
				dayValue = "0" + dayValue;
			}

			var monthValue = theTime.Month.ToString();
			if (monthValue.Length == 1)
			{
				monthValue = "0" + monthValue;
			}

			var yearValue = theTime.Year.ToString();
			var hourValue = theTime.Hour.ToString();
			if (hourValue.Length == 1)
			{
				hourValue = "0" + hourValue;
			}

			var minuteValue = theTime.Minute.ToString();
			if (minuteValue.Length == 1)
			{
				minuteValue = "0" + minuteValue;
			}

			var secondValue = theTime.Second.ToString();
			if (secondValue.Length == 1)
			{
				secondValue = "0" + secondValue;
			}

			var millisecondValue = theTime.Millisecond.ToString();
			if (millisecondValue.Length < 3)
			{
				if (millisecondValue.Length == 2)
				{
					millisecondValue = "0" + millisecondValue;
				}
				else if (millisecondValue.Length == 1)
				{
					millisecondValue = "00" + millisecondValue;
				}
			}

			return monthValue + "/" + dayValue + "/" + yearValue + "," + hourValue + ":" + minuteValue + ":" + secondValue + ":" + millisecondValue + ",";
		}
	}
}
