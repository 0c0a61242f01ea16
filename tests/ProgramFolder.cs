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
		public string Folder = Path.Combine(Path.GetTempPath(), "installer-test-" + Guid.NewGuid().ToString("N"));
		public Dictionary<string, string> EnvironmentVariables = new Dictionary<string, string>();

		public ProgramFolder()
		{
			Directory.CreateDirectory(Path.Combine(Folder, "data"));
			foreach ( string name in new[] { "Automated_Agent_Installer.exe", "Automated_Agent_Installer.exe.config", "DotNetZip.dll", "libconsolewindow.so", "lpagnt.cfg", "custom-settings.js" } )
			{
				File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), name), Path.Combine(Folder, name));
			}
			EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Folder, "data");
		}

		public string LogText
		{
			get
			{
				string[] logs = Directory.GetFiles(Path.Combine(Folder, "data"), "*_Automated_Installer_Log.txt");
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
				File.WriteAllBytes(Path.Combine(Folder, "buildVersion.property"), aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		// Runs the program with mono from its folder, standard input empty; returns what it printed
		public string Run( string arguments )
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("mono", ("Automated_Agent_Installer.exe " + arguments).Trim());
			startInfo.WorkingDirectory = Folder;
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
			foreach ( KeyValuePair<string, string> variable in EnvironmentVariables )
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
			Directory.Delete(Folder, true);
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
