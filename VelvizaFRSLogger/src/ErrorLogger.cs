/*
 * Writes comma-separated lines, each starting with a timestamp and a tag, to ErrorLog.txt in a
 * configured folder, in a FileType mode chosen by CreateLog. CreateLog must run first: it
 * validates the settings, opens or creates the file, positions the stream and, in OpenClose modes,
 * closes it again. Each write method locks on the type, then branches on the mode to reopen or
 * reuse the stream, write one line, wrap circular logs at SizeLimit and close if needed. A static
 * stream, writer and circular offset carry state between calls, and CloseLog saves the offset to
 * logcfg.dat for the next open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Velviza.FRS.Logger
{
	public static class ErrorLogger
	{
		/// <summary>
		/// Flat modes write at the end of the file, Circular modes resume at a saved offset and
		/// wrap, OpenClose modes reopen and close the file on each write, and Open modes keep the
		/// stream from CreateLog.
		/// </summary>
		public enum FileType
		{
			FlatOpenClose,

			CircularOpenClose,

			FlatOpen,

			CircularOpen,

			/// <summary>
			/// Same numeric value as CircularOpenClose, so every comparison treats Text exactly
			/// like it.
			/// </summary>
			Text = CircularOpenClose
		}

		/// <summary>
		/// 1024 × 1024 bytes.
		/// </summary>
		public const int MegaByte = 1048576;

		private const int BeginningOfFilePosition = 0;

		private static FileType _fileType = FileType.FlatOpenClose;

		private static FileStream _fileStream;

		private static StreamWriter _streamWriter;

		private static string _logPath = "";

		/// <summary>
		/// Byte offset where the next circular write starts; it round-trips through logcfg.dat, so
		/// it survives a restart.
		/// </summary>
		private static long _lastKnownCircularFilePosition;

		private static readonly ResourceManager ResMan = new ResourceManager("Velviza.FRS.Logger.Properties.Resources", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Byte offset at which circular modes wrap to the start; zero is rejected for those modes.
		/// </summary>
		public static int SizeLimit { get; set; }

		/// <summary>
		/// Set true only at the end of a successful create; nothing in this class sets it back to
		/// false.
		/// </summary>
		public static bool IsCreated { get; set; }

		public static void CreateLog(FileType type, string path)
		{
			// Uses the current SizeLimit, so a circular log throws unless SizeLimit was set
			// before.
			DoLogCreateOrOpen(type, path, SizeLimit);
		}

		public static void CreateLog(FileType type, string path, int sizeLimit)
		{
			DoLogCreateOrOpen(type, path, sizeLimit);
		}

		private static void DoLogCreateOrOpen(FileType type, string path, int sizeLimit)
		{
			// A log left open by an earlier call still holds its stream.
			if (_fileStream != null && _fileStream.CanWrite)
			{
				CloseLog();
			}

			//Reset our last known position;
			_lastKnownCircularFilePosition = 0;

			// SizeLimit and the path are stored before validation, so they keep rejected values
			// after a thrown LoggerException.
			SizeLimit = sizeLimit;

			_logPath = path;
			_fileType = type;

			if ((_fileType == FileType.CircularOpen || _fileType == FileType.CircularOpenClose) && SizeLimit == 0)
			{
				throw new LoggerException(ResMan.GetString("NoSizeLimitSetExceptionString"));
			}

			if (_logPath == "")
			{
				throw new LoggerException(ResMan.GetString("NoLocationSetExceptionString"));
			}

			// OpenOrCreate keeps existing content and creates a missing file, which OpenLog relies
			// on because it opens with FileMode.Open; the path is concatenated directly and must
			// end with a directory separator.
			_fileStream = File.Open((_logPath + "ErrorLog.txt"), FileMode.OpenOrCreate, FileAccess.Write | FileAccess.Read);

			if ((_fileType != FileType.CircularOpen) && (_fileType != FileType.CircularOpenClose))
			{
				_fileStream.Position = _fileStream.Length;
			}
			else
			{
				_lastKnownCircularFilePosition = GetCircularLinePosition();
				_fileStream.Position = _lastKnownCircularFilePosition;
			}

			_streamWriter = new StreamWriter(_fileStream);

			// The file is closed at once and reopened for each write; CloseLog also writes the
			// current offset to logcfg.dat.
			if ((_fileType == FileType.FlatOpenClose) || (_fileType == FileType.CircularOpenClose))
			{
				CloseLog();
			}

			IsCreated = true;
		}

		/// <summary>
		/// This is really only for testing purposes.
		/// </summary>
		public static void SetCircularLinePositionToZero()
		{
			// Only the in-memory offset is cleared; in circular modes the next OpenLog reloads the
			// value still saved in logcfg.dat.
			_lastKnownCircularFilePosition = 0;
		}

		private static int GetCircularLinePosition()
		{
			int returnValue;
			// Only the first line is read: an empty file gives null, which Convert.ToInt32 turns
			// into 0, while non-numeric text throws FormatException.
			if (File.Exists((_logPath + "logcfg.dat")))
			{
				FileStream cfgFileStream = File.Open((_logPath + "logcfg.dat"), FileMode.Open, FileAccess.Write | FileAccess.Read);
				using (StreamReader cfgStreamReader = new StreamReader(cfgFileStream))
				{
					string stringReturnValue = cfgStreamReader.ReadLine();
					cfgStreamReader.Close();
					cfgFileStream.Close();
					returnValue = System.Convert.ToInt32(stringReturnValue);
				}
			}
			else
			{
				returnValue = 0;
			}
			return returnValue;
		}

		private static void SaveCircularLinePositionToFile()
		{
			// OpenOrCreate does not truncate, so writing 99 over 12345 leaves the first line "99"
			// followed by leftover characters, which the reader ignores.
			FileStream cfgFileStream = File.Open((_logPath + "logcfg.dat"), FileMode.OpenOrCreate, FileAccess.Write | FileAccess.Read);
			cfgFileStream.Position = 0;
			using (StreamWriter cfgStreamWriter = new StreamWriter(cfgFileStream))
			{
				cfgStreamWriter.WriteLine(_lastKnownCircularFilePosition);
				cfgStreamWriter.Close();
				cfgFileStream.Close();
			}
		}

		/// <summary>
		/// This is here to write out debug stuff but ONLY if we are compiling in debug mode.
		/// </summary>
		/// <param name="errorString"></param>
		[Conditional("DEBUG")]
		public static void WriteDebugToLog(string errorString)
		{
			// Every write method locks the same type object, so lines from different threads in
			// this process don't interleave on the shared stream.
			lock (typeof(ErrorLogger))
			{
				if (_fileType == FileType.FlatOpenClose)
				{
					// OpenLog replaces the stream and writer with new ones, and CloseLog flushes
					// and closes them again.
					OpenLog();

					_streamWriter.WriteLine((GetDateTime() + "DEBUG_LOG," + errorString));

					CloseLog();
				}
				else
				{
					if (_fileType == FileType.CircularOpenClose)
					{
						OpenLog();

						_streamWriter.WriteLine((GetDateTime() + "DEBUG_LOG," + errorString));

						// The wrap check reads the FileStream position, which excludes text still
						// buffered in the writer; once that position reaches SizeLimit, the stream
						// moves to offset 0 and later output overwrites the start of the file.
						DoCircularIfLimitReached();

						CloseLog();
					}
					else
					{
						if (_fileType == FileType.FlatOpen)
						{
							// Reuses the stream from CreateLog; the line stays in the writer's
							// buffer until a later flush or CloseLog.
							_streamWriter.WriteLine((GetDateTime() + "DEBUG_LOG," + errorString));
						}
						else
						{
							if (_fileType == FileType.CircularOpen)
							{
								// Flushing first moves earlier buffered lines into the file, so
								// the position checked after this write includes them.
								_streamWriter.Flush();

								_streamWriter.WriteLine((GetDateTime() + "DEBUG_LOG," + errorString));

								DoCircularIfLimitReached();
							}
							else
							{
								// Reached only for a value outside the named members, such as a
								// cast integer.
								throw new BadFileTypeException(ResMan.GetString("BadFileTypeExceptionString"));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same branching as WriteDebugToLog, but tagged ERROR_LOG and kept in release builds.
		/// </summary>
		public static void WriteErrorToLog(string errorString)
		{
			lock (typeof(ErrorLogger))
			{
				if (_fileType == FileType.FlatOpenClose)
				{
					OpenLog();

					_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + errorString));

					CloseLog();
				}
				else
				{
					if (_fileType == FileType.CircularOpenClose)
					{
						OpenLog();

						_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + errorString));

						DoCircularIfLimitReached();

						CloseLog();
					}
					else
					{
						if (_fileType == FileType.FlatOpen)
						{
							_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + errorString));
						}
						else
						{
							if (_fileType == FileType.CircularOpen)
							{
								_streamWriter.Flush();

								_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + errorString));

								DoCircularIfLimitReached();
							}
							else
							{
								throw new BadFileTypeException(ResMan.GetString("BadFileTypeExceptionString"));
							}
						}
					}
				}
			}
		}

		public static void WriteErrorToLog(string errorString, params object[] args)
		{
			// Braces in errorString are format items, so literal braces must be doubled or
			// string.Format throws FormatException.
			var computedErrorString = string.Format(errorString, args);
			WriteErrorToLog(computedErrorString);
		}

		public static void WriteErrorToLog(string exceptionName, string errorString, string stackTrace)
		{
			lock (typeof(ErrorLogger))
			{
				if (_fileType == FileType.FlatOpenClose)
				{
					OpenLog();

					// Fields are joined with commas and not quoted, so a comma in the message or
					// stack trace adds fields to the line.
					_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + exceptionName + "," + errorString + "," + stackTrace));

					CloseLog();
				}
				else
				{
					if (_fileType == FileType.CircularOpenClose)
					{
						OpenLog();

						_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + exceptionName + "," + errorString + "," + stackTrace));

						DoCircularIfLimitReached();

						CloseLog();
					}
					else
					{
						if (_fileType == FileType.FlatOpen)
						{
							_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + exceptionName + "," + errorString + "," + stackTrace));
						}
						else
						{
							if (_fileType == FileType.CircularOpen)
							{
								_streamWriter.Flush();

								_streamWriter.WriteLine((GetDateTime() + "ERROR_LOG," + exceptionName + "," + errorString + "," + stackTrace));

								DoCircularIfLimitReached();
							}
							else
							{
								throw new BadFileTypeException(ResMan.GetString("BadFileTypeExceptionString"));
							}
						}
					}
				}
			}
		}

		private static string GetDateTime()
		{
			// Produces the same "MM/dd/yyyy,HH:mm:ss:fff," form; its trailing comma separates the
			// timestamp from the tag.
			DateTime theTime = DateTime.Now;

			string dayValue = theTime.Day.ToString();

			if (dayValue.Length == 1)
			{
				dayValue = "0" + dayValue;
			}
			string monthValue = theTime.Month.ToString();

			if (monthValue.Length == 1)
			{
				monthValue = "0" + monthValue;
			}
			string yearValue = theTime.Year.ToString();

			string hourValue = theTime.Hour.ToString();

			if (hourValue.Length == 1)
			{
				hourValue = "0" + hourValue;
			}
			string minuteValue = theTime.Minute.ToString();

			if (minuteValue.Length == 1)
			{
				minuteValue = "0" + minuteValue;
			}
			string secondValue = theTime.Second.ToString();

			if (secondValue.Length == 1)
			{
				secondValue = "0" + secondValue;
			}
			string millisecondValue = theTime.Millisecond.ToString();

			if (millisecondValue.Length < 3)
			{
				if (millisecondValue.Length == 2)
				{
					millisecondValue = "0" + millisecondValue;
				}
				else
				{
					if (millisecondValue.Length == 1)
					{
						millisecondValue = "00" + millisecondValue;
					}
				}
			}
			return monthValue + "/" + dayValue + "/" + yearValue + "," + hourValue + ":" + minuteValue + ":" + secondValue + ":" + millisecondValue + ",";
		}

		private static void DoCircularIfLimitReached()
		{
			// With SizeLimit 1000, a position of 1024 drops to 0 while 999 stays put; the file is
			// not shortened, so older text past the write point remains.
			if (_fileStream.Position >= SizeLimit)
			{
				_fileStream.Position = BeginningOfFilePosition;
			}
		}

		private static void OpenLog()
		{
			// FileMode.Open throws FileNotFoundException if ErrorLog.txt was deleted after
			// CreateLog.
			_fileStream = File.Open((_logPath + "ErrorLog.txt"), FileMode.Open, FileAccess.Write | FileAccess.Read);

			if ((_fileType == FileType.FlatOpenClose) || (_fileType == FileType.FlatOpen))
			{
				_fileStream.Position = _fileStream.Length;
			}
			else
			{
				// The offset is reread on every open, so the value CloseLog saved last time sets
				// the start.
				_lastKnownCircularFilePosition = GetCircularLinePosition();
				_fileStream.Position = _lastKnownCircularFilePosition;
			}

			_streamWriter = new StreamWriter(_fileStream);
		}

		public static void CloseLog()
		{
			try
			{
				// The null checks let CloseLog run before any log exists; the finally block still
				// writes logcfg.dat, relative to the working folder while the path is empty.
				if (_streamWriter != null)
				{
					_streamWriter.Flush();
				}

				if (_fileStream != null)
				{
					// Read after the flush, so the saved offset covers everything written, and
					// before closing, because a closed stream's Position throws.
					_lastKnownCircularFilePosition = _fileStream.Position;
				}

				if (_streamWriter != null)
				{
					_streamWriter.Close();
				}

				if (_fileStream != null)
				{
					_fileStream.Close();
				}

				if (_fileStream != null)
				{
					_fileStream.Dispose();
				}
			}
			catch (ObjectDisposedException)
			{
			}
			finally
			{
				// A second CloseLog finds the writer closed, its Flush throws
				// ObjectDisposedException, which is ignored, and the offset is still saved; this
				// runs for every file type.
				SaveCircularLinePositionToFile();
			}
		}
	}
}
