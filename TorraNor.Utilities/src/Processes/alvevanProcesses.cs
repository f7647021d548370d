using System.Diagnostics;

namespace TorraNor.Utilities.Processes
{
	public static class alvevanProcesses
	{
		/// <summary>
		/// Shells an external program
		/// </summary>
		/// <param name="exeFileName"></param>
		/// <param name="commandLine"></param>
		/// <returns>Exit code</returns>
		public static int ShellAndWait(string exeFileName, string commandLine)
		{
			// This blocks the caller until the program exits, so calling it on the UI thread
			// freezes the UI.
			using (Process p = new Process())
			{
				p.EnableRaisingEvents = false;
				p.StartInfo.FileName = exeFileName;
				p.StartInfo.Arguments = commandLine;
				p.Start();
				p.WaitForExit();
				return p.ExitCode;
			}
		}
	}
}
