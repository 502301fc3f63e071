/*
 * Writes log lines to a UTF-8 file through one StreamWriter guarded by a lock. Init must run
 * first: it closes any earlier writer and opens the file on the desktop when ConstEnv.IsDevApp is
 * true, or next to the assembly otherwise. Public write methods return at once while
 * uninitialised; otherwise WriteLog takes the lock and writes one line formatted by
 * LogUtils.FormatWithLevel. Dispose closes the writer and turns logging off until the next Init.
 */
using System;
using System.IO;
using draterex.utils.dynamic;

namespace draterex.infra.services.logging
{
	internal class LoggerFile : ILogger, IDisposable
	{
		public string LogFullFileName { get; private set; }

		public string Scope { get; set; }

		/// <summary>
		/// Gate for all writes: set only once a writer has been opened, and cleared by Init,
		/// Dispose and a failed recovery.
		/// </summary>
		private bool initialised = false;

		private readonly object lockObj = new object();

		private StreamWriter writer = null;

		public LoggerFile()
		{
		}

		public void Init(string logFileName)
		{
			lock (lockObj)
			{
				if (writer != null)
				{
					try
					{
						writer.Flush();
						writer.Close();
						writer.Dispose();
						writer = null;
					}
					catch (Exception)
					{
						// Ignore errors during cleanup
					}
				}

				this.initialised = false;

				// A blank name leaves the logger uninitialised, so every later call is silently
				// ignored.
				if (!string.IsNullOrWhiteSpace(logFileName))
				{
					string dir = constants.ConstEnv.IsDevApp ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : GetType().Assembly.GetAssemblyDir();
					LogFullFileName = Path.Combine(dir, logFileName);
				}
				else
				{
					System.Diagnostics.Debug.WriteLine("Init called with empty or null logFileName");
					return;
				}

				try
				{
					CreateLogFile();
					// append false reopens the file in overwrite mode, so each Init truncates the
					// file and its first line is the session start.
					WriteLine("Logging session started", level: LogLevel.INFO, append: false);
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.WriteLine($"Failed to initialize log file: {e.Message}");
					this.initialised = false;
				}
			}
		}

		public void Info(string message, params object[] strs)
		{
			if (!this.initialised)
			{
				return;
			}

			// Formats only when arguments are given: Info("got {0}", 5) logs "got 5", while
			// Info("{x}") is written literally without a FormatException.
			string sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			WriteLog(sInformation, LogLevel.INFO);
		}

		public void Warning(string message, params object[] strs)
		{
			if (!this.initialised)
			{
				return;
			}

			string sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			WriteLog(sInformation, LogLevel.WARNING);
		}

		public void Error(string message, params object[] strs)
		{
			if (!this.initialised)
			{
				return;
			}

			string sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			WriteLog(sInformation, LogLevel.ERROR);
		}

		public void Error(Exception e)
		{
			if (!this.initialised)
			{
				return;
			}

			WriteLog(e.ToString(), LogLevel.ERROR);
		}

		public void Write(string text, LogLevel level)
		{
			if (!this.initialised)
			{
				return;
			}

			WriteLog(text, level);
		}

		private void WriteLog(string text, LogLevel level)
		{
			lock (lockObj)
			{
				try
				{
					// Checked again under the lock because Dispose or Init may clear it between
					// the unlocked check and this point.
					if (this.initialised)
					{
						WriteLine(text, level, append: true);
					}
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.WriteLine($"Failed to write log: {e.Message}");
				}
			}
		}

		internal void CreateLogFile()
		{
			try
			{
				string logDir = Path.GetDirectoryName(LogFullFileName);
				if (!Directory.Exists(logDir))
				{
					Directory.CreateDirectory(logDir);
				}

				this.writer = new StreamWriter(LogFullFileName, true, System.Text.Encoding.UTF8)
				{
					AutoFlush = true
				};
				this.initialised = true;
			}
			catch
			{
				this.initialised = false;
				throw;
			}
		}

		private void WriteLine(string text, LogLevel level, bool append)
		{
			// Blank or whitespace-only text writes nothing, not even the level prefix.
			if (string.IsNullOrWhiteSpace(text))
			{
				return;
			}

			try
			{
				if (!append)
				{
					if (writer != null)
					{
						writer.Close();
						writer.Dispose();
					}

					writer = new StreamWriter(LogFullFileName, false, System.Text.Encoding.UTF8) { AutoFlush = true };
				}

				if (this.writer != null)
				{
					this.writer.WriteLine(LogUtils.FormatWithLevel(text, level));
				}
			}
			catch (Exception re)
			{
				System.Diagnostics.Debug.WriteLine($"Failed to write to log file: {re.Message}");
				// Reopens the file in append mode for later lines, but the failed line itself is
				// lost; if reopening also fails, logging stays off until Init.
				try
				{
					// Attempt recovery
					if (this.writer != null)
					{
						this.writer.Close();
						this.writer.Dispose();
					}
					this.writer = new StreamWriter(LogFullFileName, true, System.Text.Encoding.UTF8) { AutoFlush = true };
				}
				catch
				{
					this.initialised = false;
				}
			}
		}

		public void Dispose()
		{
			lock (lockObj)
			{
				try
				{
					if (writer != null)
					{
						writer.Flush();
						writer.Close();
						writer.Dispose();
						writer = null;
					}
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.WriteLine($"Failed to dispose logger: {e.Message}");
				}
				finally
				{
					this.initialised = false;
				}
			}
		}
	}
}
