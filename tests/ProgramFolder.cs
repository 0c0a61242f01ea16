using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Automated_Agent_Installer.Tests
{
	// A folder of its own for the built program, as its users lay it out, with the files it reads beside it
	class ProgramFolder : IDisposable
	{
		public string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "installer-test-" + Guid.NewGuid().ToString("N"));
		public Dictionary<string, string> Environment = new Dictionary<string, string>();

		public ProgramFolder()
		{
			Directory.CreateDirectory(System.IO.Path.Combine(Path, "data"));
			foreach ( string name in new[] { "Automated_Agent_Installer.exe", "Automated_Agent_Installer.exe.config", "DotNetZip.dll", "libconsolewindow.so", "lpagnt.cfg", "custom-settings.js" } )
			{
				File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Program).Assembly.Location), name), System.IO.Path.Combine(Path, name));
			}
			Environment["XDG_DATA_HOME"] = System.IO.Path.Combine(Path, "data");
		}

		public string LogText
		{
			get
			{
				string[] logs = Directory.GetFiles(System.IO.Path.Combine(Path, "data"), "*_Automated_Installer_Log.txt");
				return logs.Length > 0 ? File.ReadAllText(logs[0]) : "";
			}
		}

		// buildVersion.property as the README makes it: AES-256-CBC, PKCS#7, under the key and IV that Program.cs holds
		public void WriteBuildProperty( string text )
		{
			using ( Aes aes = Aes.Create() )
			{
				aes.Key = (byte[])ProgramState.Get("key");
				aes.IV = (byte[])ProgramState.Get("iv");
				byte[] plain = Encoding.ASCII.GetBytes(text);
				File.WriteAllBytes(System.IO.Path.Combine(Path, "buildVersion.property"), aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		// Runs the program with mono from its folder, standard input empty; returns what it printed
		public string Run( string arguments )
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("mono", ("Automated_Agent_Installer.exe " + arguments).Trim());
			startInfo.WorkingDirectory = Path;
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
			foreach ( KeyValuePair<string, string> variable in Environment )
			{
				startInfo.EnvironmentVariables[variable.Key] = variable.Value;
			}
			using ( Process process = Process.Start(startInfo) )
			{
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}

	// Program's private static state, as Main and install(args) leave it
	static class ProgramState
	{
		public static object Get( string name )
		{
			return typeof(Program).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		public static void Set( string name, object value )
		{
			typeof(Program).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
		}
	}
}
