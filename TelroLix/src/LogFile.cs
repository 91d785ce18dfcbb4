/*
 * Provides a static, level-filtered logger that writes to a file or to the console. The target is
 * resolved on the first write that passes the level filter. If no name was set, the entry
 * executable's folder and name are used, and an existing file of that name is deleted once so each
 * run starts empty. LogFileImpl exposes the two setters through an interface and forwards to the
 * static state.
 */
using System;
using System.IO;
using System.Reflection;

namespace TelroLix
{
	public class LogFile
	{
		public interface ILogFile
		{
			void setLogFileName( string logFileName);
			void setLogLevel( int logLevel);
		}

		public class LogFileImpl : ILogFile
		{
			public void setLogFileName( string logFileName)
			{
				LogFile.setLogFileName( logFileName);
			}
			
			public void setLogLevel( int logLevel)
			{
				LogFile.setLogLevel( logLevel);
			}
		}

		// zero  : error
		// one   : warning
		// two   : info
		// three : debug
		// four  : trace
		private static int _logLevel = 0; // Error
		/// <summary>
		/// Null means the target has not been resolved yet.
		/// </summary>
		private static string _logFileName = null;

		/// <summary>
		/// Example: an entry assembly named "App" in folder D gives "D\App.log". Without
		/// entry-assembly information the console sentinel is used.
		/// </summary>
		private static string getLogFileNameFromEXE()
		{
			Assembly entryAssembly = Assembly.GetEntryAssembly();
			if( null == entryAssembly)
			{
				return _LOG_CONSOLE;
			}
			
			AssemblyName name = entryAssembly.GetName();
			if( null == name)
			{
				return _LOG_CONSOLE;
			}
			
			if( string.IsNullOrEmpty( name.Name))
			{
				return _LOG_CONSOLE;
			}
			
			string directory = Path.GetDirectoryName( entryAssembly.Location);
			string file = name.Name + ".log";
			return directory + Path.DirectorySeparatorChar + file;
		}
		
		/// <summary>
		/// A sentinel file name that sends output to the console instead of a file.
		/// </summary>
		private const string _LOG_CONSOLE = "<console>";
		
		public static void setLogFileName( string logFileName)
		{
			_logFileName = logFileName;
		}

		public static void setLogLevel( int logLevel)
		{
			_logLevel = logLevel;
		}

		public static int getLogLevel()
		{
			return _logLevel;
		}
		
		/// <summary>
		/// Deletion happens only when the name is resolved here. A name given through
		/// setLogFileName is appended to as is.
		/// </summary>
		private static void initLogFile()
		{
			if( null == _logFileName)
			{
				_logFileName = getLogFileNameFromEXE();
				if( string.IsNullOrEmpty( _logFileName))
				{
					return;
				}
				if( File.Exists( _logFileName))
				{
					File.Delete( _logFileName);
				}
			}
		}
		
		/// <summary>
		/// Lower levels are more severe, and a message is written only if its level is at most the
		/// configured one. Example: with level 0, a level-2 message is skipped. Each write reopens
		/// the file in append mode. Failures are printed to the console instead of being thrown.
		/// </summary>
		public static void Write( int logLevel, string logMessage, bool addEmptyLine = true)
		{
			if( logLevel > _logLevel) // skip log data
			{	
				return;
			}
			try
			{
				initLogFile();
				if( _logFileName == _LOG_CONSOLE)
				{
					Console.WriteLine( logMessage.Replace("\n", Environment.NewLine));
					if(addEmptyLine)
					{
						Console.WriteLine("");
					}
					return;
				}
				using (StreamWriter w = new StreamWriter(_logFileName, true))
				{ 
					w.WriteLine(logMessage.Replace("\n", Environment.NewLine));
					if(addEmptyLine)
					{
						w.WriteLine("");
					}
				}
			}
			catch( Exception e)
			{
				Console.WriteLine( e.Message);
			}
		}
	}
}
