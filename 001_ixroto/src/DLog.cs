/*
 * Routes Debug and Trace output to one log file, by default log.txt on the desktop, and logs
 * unhandled exceptions there. Write joins values with tabs, escapes line breaks and prefixes the
 * process start and current minute:second. The StackFrame overload adds the file name, line number
 * and method signature, and the exception handler calls it. GetString lists public members marked
 * with NamedAtribute.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using System.IO;

namespace ixroto
{
	internal class MyTraceListener : TextWriterTraceListener
	{
		public string path;
		/// <summary>
		/// FileMode.Create empties any existing file, so each setup starts a fresh log; an
		/// IOException leaves the file untouched.
		/// </summary>
		public MyTraceListener(string path)
		{
			this.path = path;
			try
			{
				FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				fs.Close();
			}
			catch (IOException)
			{

			}
		}

		public override void WriteLine(string message)
		{
			string time = DateTime.Now.ToShortTimeString();
			StreamWriter sw = null;
			int tries = 0;
			// Retries on IOException up to 100 times until the file opens for append; a message
			// that still finds no file, as in a folder that does not exist, is dropped. Other
			// exceptions propagate.
			do
			{
				try
				{
					sw = new StreamWriter(path, true, Encoding.ASCII);
				}
				catch (IOException)
				{


				}
			} while (sw == null && ++tries < 100);
			if (sw == null)
				return;
			// Each message opens, appends and closes the file, so it is not held open between
			// writes; ASCII encoding turns non-ASCII characters into '?'.
			sw.WriteLine(message);
			sw.Close();
		}
	}

	public class DLog
	{

		/// <summary>
		/// An empty marker attribute that selects the members GetString prints.
		/// </summary>
		public sealed class NamedAtribute : Attribute
		{

		}
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs exc)
		{

			var ex = exc.ExceptionObject as System.Exception;
			var trace = new StackTrace(ex, true);
			// Logs frame 1 of the exception's trace, which is the caller of the method that threw,
			// or frame 0 when the method that threw is the trace's only frame.
			DLog.Write(trace.GetFrame(1) ?? trace.GetFrame(0), ex.Message);

		}
		/// <summary>
		/// Captured once, when the class is first used.
		/// </summary>
		static DateTime startTime = Process.GetCurrentProcess().StartTime;
		public static string Join(params object[] p)
		{
			return p.convertToString();
		}

		/// <summary>
		/// Each setup call creates a listener on the same path, and each listener's constructor
		/// empties the file again.
		/// </summary>
		public static void setup(string path)
		{
			DLog.setupDebug(path);
			DLog.setupTrace(path);
		}

		public static void setup()
		{
			setup(DeskTop.GetDesktopPath() + @"\log.txt");
		}

		public static void setupDebug(string path)
		{
			// Clearing first removes any existing listeners, so output goes only to the file.
			Debug.Listeners.Clear();
			Debug.Listeners.Add(new MyTraceListener(path));
			Debug.AutoFlush = true;
			SetupE();

		}

		private static void SetupE()
		{
			// Removed first, so setup, which runs setupDebug and setupTrace, registers it once.
			AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
		}

		public static void setupTrace(string path)
		{
			Trace.Listeners.Clear();
			Trace.Listeners.Add(new MyTraceListener(path));
			Trace.AutoFlush = true;
			SetupE();

		}
		public static void Write(params object[] p)
		{

			// Escaping makes every entry a single line, e.g. "a\nb" is written as a literal
			// backslash and n.
			var str = p.convertToString("\t");
			str = str.Replace("\n", @"\n");
			str = str.Replace("\r", @"\r");
			// Minutes and seconds are unpadded, e.g. a process started at 12:03 and logging at
			// 14:09 gives "12:3-14:9".
			string str1 = startTime.Minute + ":" + startTime.Second;
			string str2 = DateTime.Now.Minute + ":" + DateTime.Now.Second;
			// Debug.WriteLine is conditional on the DEBUG symbol, so without it nothing is
			// written.
			Debug.WriteLine(str1 + "-" + str2 + "\t" + str.TrimEnd('\t'));


		}

		public static void Write(System.Diagnostics.StackFrame frame, params object[] p)
		{
			var filepath = frame.GetFileName();
			string methodpath = MethodToString(frame.GetMethod()) ?? "unkown";
			// Returns 0 when no line information is available.
			var lineNumber = frame.GetFileLineNumber();
			// The kept part starts at the last backslash, e.g. "C:\src\DLog.cs" becomes
			// "\DLog.cs".
			if (filepath != null)
				filepath = filepath.Substring(filepath.LastIndexOf('\\'));
			else
				filepath = "unknown!";
			var str = p.convertToString("\t");
			// These three strings are routed through the params overload, giving "file:line", the
			// method and the message as tab-separated fields.
			DLog.Write(filepath + ":" + lineNumber, methodpath, str);

		}

		public static string GetString(object _Obj)
		{
			var type = _Obj.GetType();
			var ret = "";
			// GetMembers returns only public members, both static and instance.
			foreach (var member in type.GetMembers())
			{
				var attributes = member.GetCustomAttributes(false);
				foreach (var atr in attributes)
				{
					if (atr is DLog.NamedAtribute)
					{
						if (member is PropertyInfo)
						{
							var pro = member as PropertyInfo;
							var value = pro.GetValue(_Obj, null);
							// Each marked member adds "Name value" and a tab, e.g. "Count 3\t".
							ret += pro.Name + " " + value + "\t";
						}
						if (member is FieldInfo)
						{
							var pro = member as FieldInfo;
							var value = pro.GetValue(_Obj);
							ret += pro.Name + " " + value + "\t";
						}
					}
				}
			}

			return ret;
		}
		private static string MethodToString(MethodBase method)
		{
			if (method != null)
			{
				// Builds the method name followed by its parameter names, e.g. "Write(frame,p)",
				// or "Name()" when there are none.
				var sb = new StringBuilder(method.Name);
				sb.Append('(');
				foreach (var param in method.GetParameters())
				{
					sb.Append(param.Name);
					sb.Append(',');
				}

				return sb.ToString().TrimEnd(',') + ")";
			}
			return null;
		}
	}
}
