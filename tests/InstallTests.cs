/*
 * Runs the installer steps that follow the genuine-Windows check inside this process, with one
 * fresh temporary folder per test serving as both current folder and program folder. WMI queries
 * answer from Property=Value files in its wmi subfolder, and HKLM keys the tests create are
 * recorded and deleted in Dispose. Each agent, redistributable or system tool is a small
 * executable compiled on the spot that records its arguments in a .ran file. Downloads come from
 * an HttpListener on the loopback address, Program's private statics are set through ProgramState,
 * and each check reads what Program wrote to its log.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Ionic.Zip;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace Automated_Agent_Installer.Tests
{
	// The install behind the genuine-Windows check, which refuses here as it must: the tests set what Main and
	// install(args) have set by then and call what install(args) calls after it, in this process
	public class InstallTests : IDisposable
	{
		/// <summary>
		/// Win32_OperatingSystem Name as WMI reports it: caption, Windows folder and boot partition
		/// joined by '|'. The constructor makes this every test's default.
		/// </summary>
		private const string Windows10 = @"Microsoft Windows 10 Pro|C:\WINDOWS|\Device\Harddisk0\Partition2";
		/// <summary>
		/// The constructor passes this path to own before any test or Program code can create it,
		/// so Dispose removes it afterwards.
		/// </summary>
		private const string TLS12Client = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2\Client";
		/// <summary>
		/// Argument string each compiled installer is expected to record, joined by single spaces
		/// as its Main writes them.
		/// </summary>
		private const string SilentArguments = "/verysilent /silent /norestart /quiet /q";
		/// <summary>
		/// xUnit makes one instance per test, and each instance gets a new GUID, so no two tests
		/// share a folder.
		/// </summary>
		private string folder = Path.Combine(Path.GetTempPath(), "installer-test-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Saved so Dispose can restore the working folder, which the constructor and some tests
		/// change.
		/// </summary>
		private string startFolder = Directory.GetCurrentDirectory();
		/// <summary>
		/// Saved so Dispose can take away the tools folder that the KB3033929 download test puts in
		/// front of PATH.
		/// </summary>
		private string searchPath = Environment.GetEnvironmentVariable("PATH");
		/// <summary>
		/// Topmost keys that did not exist before the test, filled by own; Dispose deletes each
		/// whole tree.
		/// </summary>
		private List<string> registryKeys = new List<string>();
		private HttpListener server;
		private string serverUrl;
		/// <summary>
		/// Bodies keyed by request path ('/' + name); serve writes them and the listener thread
		/// reads them.
		/// </summary>
		private Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();

		public InstallTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "wmi"));
			// Relative names that the tests and Program use, such as fileHash.txt, now resolve
			// inside the test folder.
			Directory.SetCurrentDirectory(folder);
			// Created up front, since the downloaded KB package is expected to land in this
			// folder.
			Directory.CreateDirectory((string)ProgramState.Get("tempFolderPath"));
			// Points Get at the wmi folder, so a <ClassName>.txt file there decides which
			// instances a query returns.
			Environment.SetEnvironmentVariable("WMI_STANDIN_DIR", Path.Combine(folder, "wmi"));
			// The log property reads Program's output back from this file.
			Program.logFilePath = Path.Combine(folder, "log.txt");
			Program.consoleFlag = false;
			// Set as Main and install(args) would have left them: default rather than standalone
			// mode, on a 64-bit system.
			ProgramState.Set("currentFolderPath", folder);
			ProgramState.Set("stanaloneFlag", false);
			ProgramState.Set("is64BitOS", true);
			// Every test starts on Windows 10 unless it calls setOS again.
			setOS(Windows10);
			// Recorded before any test can create it, so the key is removed even when only
			// Program's own code made it.
			own(TLS12Client);
		}

		/// <summary>
		/// The listener stops first, then registry trees and environment variables are restored,
		/// and the working folder is left before the test folder is deleted.
		/// </summary>
		public void Dispose()
		{
			if ( server != null )
				server.Close();
			// With false as the second argument, a key already removed by Program or by a test
			// raises no error.
			foreach ( string key in registryKeys )
				Registry.LocalMachine.DeleteSubKeyTree(key, false);
			Environment.SetEnvironmentVariable("WMI_STANDIN_DIR", null);
			Environment.SetEnvironmentVariable("PATH", searchPath);
			Directory.SetCurrentDirectory(startFolder);
			Directory.Delete(folder, true);
			Program.cleanUp();
		}

		private void setOS( string name )
		{
			// Overwrites the file with one instance. The Name value keeps its '|' parts, because
			// Get splits each line only at its first '='.
			File.WriteAllText(Path.Combine(folder, "wmi", "Win32_OperatingSystem.txt"), "Name=" + name);
		}

		// Keeps the first key of the path that is missing in HKLM, to remove it after the test
		private void own( string key )
		{
			// Walks from the full path up through each parent, cutting at the last backslash
			// before end, so missing ends as the shortest prefix absent from HKLM. Example: for
			// A\B\C with only A present, A\B\C and then A\B are missing, A exists and the loop
			// stops, keeping A\B.
			string missing = null;
			for ( int end = key.Length; end > 0; end = key.LastIndexOf('\\', end - 1) )
			{
				using ( RegistryKey existing = Registry.LocalMachine.OpenSubKey(key.Substring(0, end)) )
				{
					if ( existing != null )
						break;
				}
				missing = key.Substring(0, end);
			}
			// Null when the whole path already existed; nothing is recorded, and Dispose leaves
			// that key alone.
			if ( missing != null )
				registryKeys.Add(missing);
		}

		private void setRegistry( string key, string name, object value )
		{
			// own must run before CreateSubKey, because once the key exists the walk finds nothing
			// missing.
			own(key);
			using ( RegistryKey created = Registry.LocalMachine.CreateSubKey(key) )
				created.SetValue(name, value);
		}

		private void setVCRedistInstalled()
		{
			// Servicing values that let both redistributable checks pass, so tests about other
			// steps skip those installs.
			setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\14.0\RuntimeMinimum", "UpdateVersion", "14.0.24215");
			setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "UpdateVersion", "12.0.21005");
		}

		// A managed installer that writes its arguments to <path>.ran and exits with the given code
		private string makeInstaller( string path, int exitCode = 0, string error = "" )
		{
			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateExecutable = true;
			parameters.OutputAssembly = path;
			// The path sits inside a verbatim string, so its backslashes stay as they are. error
			// goes to standard error, letting a run that exits with 0 still count as failed.
			string source = "class Installer { static int Main(string[] args) { System.IO.File.WriteAllText(@\"" + path + ".ran\", string.Join(\" \", args)); System.Console.Error.Write(\"" + error + "\"); return " + exitCode + "; } }";
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
			// Fails the test at once if the source did not build.
			Assert.Empty(results.Errors);
			return path;
		}

		private string ran( string installer )
		{
			// Null means the installer never started, which several tests assert to show that a
			// hash check stopped it first.
			return File.Exists(installer + ".ran") ? File.ReadAllText(installer + ".ran") : null;
		}

		private static string sha256( string path )
		{
			using ( SHA256 sha = SHA256.Create() )
				return BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
		}

		private string zip( string zipPath, string file )
		{
			using ( ZipFile archive = new ZipFile() )
			{
				// The empty directory name puts the file at the archive root, so extraction yields
				// it under its own name.
				archive.AddFile(file, "");
				archive.Save(zipPath);
			}
			return zipPath;
		}

		// Serves the file at http://127.0.0.1:<port>/<name> from a local server
		private string serve( string name, string file )
		{
			if ( server == null )
			{
				// A TcpListener bound to port 0 is given a free port and releases it at once,
				// because an HttpListener prefix needs a fixed port.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				serverUrl = "http://127.0.0.1:" + port + "/";
				server = new HttpListener();
				server.Prefixes.Add(serverUrl);
				server.Start();
				// One background thread answers requests one at a time: known paths with their
				// bytes, others with 404. Closing the server in Dispose makes GetContext throw,
				// and the empty catch ends the loop.
				new Thread(() =>
				{
					try
					{
						while ( true )
						{
							HttpListenerContext context = server.GetContext();
							byte[] body;
							if ( served.TryGetValue(context.Request.Url.AbsolutePath, out body) )
								context.Response.OutputStream.Write(body, 0, body.Length);
							else
								context.Response.StatusCode = 404;
							context.Response.Close();
						}
					}
					catch ( Exception )
					{
					}
				}) { IsBackground = true }.Start();
			}
			// Serving the same name again replaces the body, while the server started earlier
			// keeps running.
			served["/" + name] = File.ReadAllBytes(file);
			return serverUrl + name;
		}

		private string log
		{
			get { return File.ReadAllText(Program.logFilePath); }
		}

		private string proceedWithAgentInstaller()
		{
			// Calls Program's private static step by reflection, then returns the log it produced.
			typeof(Program).GetMethod("proceedWithAgentInstaller", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			return log;
		}

		[Theory]
		[InlineData(Windows10, "urlForWindows7or10")]
		[InlineData(@"Microsoft Windows 11 Pro|C:\WINDOWS|\Device\Harddisk0\Partition2", "urlForWindows11")]
		[InlineData(@"Microsoft Windows Server 2019 Standard|C:\Windows|\Device\Harddisk0\Partition2", "urlForWindowsSAM")]
		public void DefaultModeDownloadsTheAgentForItsWindowsVersionVerifiesAndRunsIt( string osName, string urlField )
		{
			setOS(osName);
			setVCRedistInstalled();
			string installer = makeInstaller(Path.Combine(folder, "setup.exe"));
			// Program checks the installer against the hash in fileHash.txt, which is read from
			// the working folder.
			File.WriteAllText("fileHash.txt", sha256(installer));
			serve(urlField, zip(Path.Combine(folder, "served.zip"), installer));
			// All three fields point at the server, but only urlField has a body, so choosing the
			// wrong URL for the Windows version gets a 404.
			foreach ( string field in new[] { "urlForWindows7or10", "urlForWindows11", "urlForWindowsSAM" } )
				ProgramState.Set(field, serverUrl + field);

			string output = proceedWithAgentInstaller();

			Assert.Equal(SilentArguments, ran(installer));
			Assert.Contains("Firefox not detected. Skipping firefox configuration.", output);
			Assert.Contains("Agent Installation Complete.", output);
		}

		[Theory]
		[InlineData(false, 0, "")]
		[InlineData(true, 1, "")]
		[InlineData(true, 0, "setup failed")]
		public void AgentThatFailsItsHashOrItsRunIsNotInstalled( bool hashMatches, int exitCode, string error )
		{
			setVCRedistInstalled();
			string installer = makeInstaller(Path.Combine(folder, "setup.exe"), exitCode, error);
			// For the mismatch case, 64 zeros are written instead of the installer's hash.
			File.WriteAllText("fileHash.txt", hashMatches ? sha256(installer) : new string('0', 64));
			ProgramState.Set("urlForWindows7or10", serve("agent.zip", zip(Path.Combine(folder, "served.zip"), installer)));

			string output = proceedWithAgentInstaller();

			// With a bad hash the installer must never start; otherwise it ran, and its exit code
			// or its error output made Program abort.
			Assert.Equal(hashMatches ? SilentArguments : null, ran(installer));
			Assert.Contains(hashMatches ? "Aborting process, could not install" : "Aborting, Agent installer file is CORRUPTED", output);
			Assert.DoesNotContain("Agent Installation Complete.", output);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StandaloneInstallsTheAgentFromTheZipBesideTheProgram( bool startedElsewhere )
		{
			ProgramState.Set("stanaloneFlag", true);
			setVCRedistInstalled();
			string installer = makeInstaller(Path.Combine(folder, "setup.exe"));
			// In this case fileHash.txt is written to the new working folder while the zip stays
			// in the test folder, so the zip must be found through currentFolderPath.
			if ( startedElsewhere )
				Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(folder, "elsewhere")).FullName);
			File.WriteAllText("fileHash.txt", sha256(installer));
			zip(Path.Combine(folder, "inDefend_Agent.zip"), installer);

			string output = proceedWithAgentInstaller();

			Assert.Equal(SilentArguments, ran(installer));
			Assert.Contains("Agent Installation Complete.", output);
		}

		[Theory]
		[InlineData(0, "Installer zip file for Standalone Agent")]
		[InlineData(2, "Aborting, Mutilple")]
		public void StandaloneNeedsExactlyOneAgentZip( int zips, string expected )
		{
			ProgramState.Set("stanaloneFlag", true);
			setVCRedistInstalled();
			for ( int i = 0; i < zips; i++ )
				File.WriteAllText(Path.Combine(folder, "inDefend_Agent" + i + ".zip"), "");

			string output = proceedWithAgentInstaller();

			Assert.Contains(expected, output);
			Assert.DoesNotContain("Agent Installation Complete.", output);
		}

		[Fact]
		public void StandaloneStopsWithoutTheLocalRedistributable()
		{
			// No redistributable is marked installed and none sits beside the program, so
			// standalone mode aborts on the missing local file.
			ProgramState.Set("stanaloneFlag", true);

			string output = proceedWithAgentInstaller();

			Assert.Contains("Aborting, Couldn't find vc_redist.x64_2015.exe file", output);
			Assert.Contains("Aborting process, could not install vc++ 2015", output);
		}

		[Theory]
		[InlineData("14.0", "14.0.24215", true)]
		[InlineData("14.0", "14.0.24210", false)]
		[InlineData("14.0", "14.16.27012", true)]
		[InlineData("15.0", null, true)]
		public void VCRedist2015Update3OrLaterIsFoundInServicing( string version, string updateVersion, bool found )
		{
			// A null updateVersion is written as an empty value; the 15.0 case expects true even
			// so. 14.0.24210, just below 14.0.24215, fails.
			setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\" + version + @"\RuntimeMinimum", "UpdateVersion", updateVersion ?? "");

			Assert.Equal(found, Program.checkVCRedist2015Update3orHigherInstalled());
		}

		[Fact]
		public void VCRedistServicingVersionsReadTheSameWhereTheDecimalSeparatorIsAComma()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// de-DE writes decimals with a comma, and the same registry values must still give the
			// same answers.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\14.0\RuntimeMinimum", "UpdateVersion", "14.0.24210");
				setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\12.0\RuntimeMinimum", "UpdateVersion", "12.0.21005");

				Assert.False(Program.checkVCRedist2015Update3orHigherInstalled());
				Assert.True(Program.checkVCRedist2013Installed());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Theory]
		[InlineData("12.0", "12.0.21005", true)]
		[InlineData("12.0", "12.0.21004", false)]
		[InlineData("14.0", "14.0.24215", false)]
		public void VCRedist2013IsFoundInServicing( string version, string updateVersion, bool found )
		{
			// The 14.0 case fails, so the 2013 check looks only at the 12.0 servicing key.
			setRegistry(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\" + version + @"\RuntimeMinimum", "UpdateVersion", updateVersion);

			Assert.Equal(found, Program.checkVCRedist2013Installed());
		}

		[Theory]
		[InlineData("vc_redist.x64_2015.exe", true, "urlForVcRedistx64_2015", "fileHash_vc_redistx64_2015")]
		[InlineData("vc_redist.x64_2015.exe", false, "urlForVcRedistx64_2015", "fileHash_vc_redistx64_2015")]
		[InlineData("vcredist_x64_2013.exe", false, "urlForVcRedistx64_2013", "fileHash_vcredist_x64_2013")]
		public void MissingRedistributableIsInstalledFromTheLocalFileOrDownloaded( string name, bool local, string urlField, string hashField )
		{
			// A local redistributable needs its exact name in the program folder. A downloaded one
			// is built as build.exe and served zipped under that name.
			string installer = makeInstaller(Path.Combine(folder, local ? name : "build.exe"));
			if ( local )
				Process.Start("chmod", "+x " + installer).WaitForExit();
			else
				ProgramState.Set(urlField, serve(name, zip(Path.Combine(folder, "served.zip"), installer)));
			// The expected hash goes in Program's hash field rather than in fileHash.txt.
			ProgramState.Set(hashField, sha256(installer));

			bool installed = name.Contains("2015") ? Program.checkAndInstallVC2015() : Program.checkAndInstallVC2013();

			Assert.True(installed);
			Assert.Equal(SilentArguments, ran(installer));
		}

		[Fact]
		public void CorruptedRedistributableStopsTheInstall()
		{
			string installer = makeInstaller(Path.Combine(folder, "vc_redist.x64_2015.exe"));
			// The hash field does not match the local file, so Program must refuse it without
			// running it.
			ProgramState.Set("fileHash_vc_redistx64_2015", new string('0', 64));

			string output = proceedWithAgentInstaller();

			Assert.Null(ran(installer));
			Assert.Contains("Aborting, vc++ 2015 file is CORRUPTED", output);
			Assert.Contains("Aborting process, could not install vc++ 2015", output);
		}

		[Theory]
		[InlineData(false, 378389, true, ".NET Framework 4.5 or Higer version is already installed")]
		[InlineData(false, 378388, false, "Aborting, dotnetfx452_full_x86_x64.exe file is CORRUPTED")]
		[InlineData(true, 378389, false, "Aborting, couldn't find dotnetfx46-KB3045557_x86_x64.exe installer file")]
		public void DotNetOnWindows7NeedsItsReleaseOrAVerifiedInstaller( bool standalone, int release, bool installed, string expected )
		{
			ProgramState.Set("stanaloneFlag", standalone);
			ProgramState.Set("fileHashDotnet45", new string('0', 64));
			// Release is written as a DWORD. 378389 needs no installer, 378388 falls to the local
			// installer, and in standalone mode even 378389 aborts for want of a different
			// installer file.
			setRegistry(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", release);
			string installer = makeInstaller(Path.Combine(folder, "dotnetfx452_full_x86_x64.exe"));

			Assert.Equal(installed, Program.checkAndInstallDotNetOnWindows7());
			Assert.Contains(expected, log);
			// In no case does the installer run: either it is not needed or its hash is refused.
			Assert.Null(ran(installer));
		}

		[Theory]
		[InlineData("KB3033929", true, "KB3033929 Detected in system")]
		[InlineData("KB2999226", false, "Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED")]
		public void KB3033929IsFoundThroughWmiOrItsPackageIsVerified( string hotFix, bool found, string expected )
		{
			// Two instances split by a blank line; only the second instance's HotFixID varies
			// between cases.
			File.WriteAllText(Path.Combine(folder, "wmi", "Win32_QuickFixEngineering.txt"), "HotFixID=KB2919355\n\nHotFixID=" + hotFix);
			// The local package fails the 64-zero hash, so the second case ends with CORRUPTED.
			File.WriteAllText(Path.Combine(folder, "Windows6.1-KB3033929-x64.msu"), "package");
			ProgramState.Set("fileHash_KB3033929_x64", new string('0', 64));

			Assert.Equal(found, Program.installKBPatch());
			Assert.Contains(expected, log);
		}

		// WUSA installs the downloaded package from the temporary folder; when it fails, expand unpacks it from there
		[Theory]
		[InlineData(0, true)]
		[InlineData(1, false)]
		public void DownloadedKB3033929IsInstalledFromTheTemporaryFolder( int wusaExitCode, bool installed )
		{
			File.WriteAllText(Path.Combine(folder, "wmi", "Win32_QuickFixEngineering.txt"), "HotFixID=KB2919355");
			// Built in its own folder, so the only copy Program can use is the one it downloads
			// into tempFolderPath.
			string package = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "build")).FullName, "Windows6.1-KB3033929-x64.msu");
			File.WriteAllText(package, "package");
			ProgramState.Set("fileHash_KB3033929_x64", sha256(package));
			ProgramState.Set("urlForKB3033929_x64", serve("KB3033929.zip", zip(Path.Combine(folder, "served.zip"), package)));
			string tools = Directory.CreateDirectory(Path.Combine(folder, "tools")).FullName;
			// WUSA and expand are compiled executables placed first on PATH, so Program's calls
			// reach them; expand always exits 1.
			string wusa = makeInstaller(Path.Combine(tools, "WUSA"), wusaExitCode);
			string expand = makeInstaller(Path.Combine(tools, "expand"), 1);
			Process.Start("chmod", "+x " + wusa + " " + expand).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", tools + Path.PathSeparator + searchPath);
			string downloaded = Path.Combine((string)ProgramState.Get("tempFolderPath"), "Windows6.1-KB3033929-x64.msu");

			Assert.Equal(installed, Program.installKBPatch());
			Assert.Equal(downloaded + " /quiet /norestart", ran(wusa));
			// expand runs only after WUSA fails, with -F:* unpacking every file of the package
			// into the current folder.
			Assert.Equal(installed ? null : "-F:* " + downloaded + " .", ran(expand));
		}

		[Fact]
		public void AgentAlreadyPresentIsFoundByAnyOfItsRegistryKeys()
		{
			Assert.False(Program.isAgentAlreadyPresent());
			foreach ( string key in new[] { @"SOFTWARE\meldaro\lpagnt", @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{20005C79-9AC8-4B63-8871-BE0EACF73483}_is1", @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{20005C79-9AC8-4B63-8871-BE0EACF73483}" } )
			{
				// Each key is created alone and then deleted, so every one of them must make the
				// check true on its own.
				setRegistry(key, "Version", "1");
				Assert.True(Program.isAgentAlreadyPresent());
				Registry.LocalMachine.DeleteSubKeyTree(key);
				Assert.False(Program.isAgentAlreadyPresent());
			}
		}

		[Theory]
		[InlineData(@"Microsoft Windows 8 Pro|C:\WINDOWS|\Device\Harddisk0\Partition2", "Windows 8.0 is not supported. Please upgrade to Windows 8.1 instead.")]
		[InlineData(@"Microsoft Windows Vista Business|C:\Windows|\Device\Harddisk0\Partition1", "Unknown Windows OS Version")]
		[InlineData(@"Microsoft Windows 7 Professional |C:\Windows|\Device\Harddisk0\Partition2", "Service Pack 1 is not installed")]
		public void UnsupportedWindowsIsRefused( string osName, string expected )
		{
			setOS(osName);
			setVCRedistInstalled();

			string output = proceedWithAgentInstaller();

			Assert.Contains(expected, output);
			Assert.Contains("CRITICAL: OS is not supported.", output);
			// The refusal must come before the VC++ 2015 check starts.
			Assert.DoesNotContain("Checking whether the VC++ 2015", output);
		}

		[Fact]
		public void EnableTLS12TurnsOnTheClientProtocol()
		{
			// Runs twice: -1 means the value is absent, and 0 sets it to 0 first. Both passes must
			// end with Enabled equal to the integer 1.
			foreach ( int before in new[] { -1, 0 } )
			{
				if ( before == 0 )
					setRegistry(TLS12Client, "Enabled", 0);
				typeof(Program).GetMethod("enableTLS12", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
				using ( RegistryKey key = Registry.LocalMachine.OpenSubKey(TLS12Client) )
					Assert.Equal(1, key.GetValue("Enabled"));
			}
		}
	}
}
