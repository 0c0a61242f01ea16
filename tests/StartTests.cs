/*
 * Starts the built program as a separate mono process from a folder of its own and checks what it
 * prints and logs, up to the genuine-Windows check, which refuses on this system. Each test gets a
 * fresh folder that Dispose deletes. WMI answers come from this machine unless a test points
 * WMI_STANDIN_DIR at files it writes. The mutex test instead calls Main inside this process.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Automated_Agent_Installer.Tests
{
	// The built program started as its users start it: its own folder, mono, MONO_IOMAP=all, empty standard input
	public class StartTests : IDisposable
	{
		/// <summary>
		/// A new instance per test, so every test copies the program into a fresh folder.
		/// </summary>
		private ProgramFolder program = new ProgramFolder();

		public void Dispose()
		{
			program.Dispose();
		}

		private void writeInstallFiles()
		{
			// Encrypted with the program's key and IV; these tests stop at the genuine check, so
			// the URL is never fetched.
			program.WriteBuildProperty("Windows7or10=http://127.0.0.1:1/agent.zip\nvc_x64_2015=ABCD\n");
			File.WriteAllText(Path.Combine(program.Folder, "RemConfig.ind"), "config");
		}

		[Fact]
		public void StartChecksRamAndFreeSpaceOnDriveC()
		{
			string output = program.Run("");

			Assert.Contains("Agent Installer Version : 2.3.2", output);
			Assert.Contains("RAM is SUFFICIENT..", output);
			// Whole gigabytes by integer division, the figure the program logs. Only more than 20
			// counts as sufficient, so at exactly 20 the warning is expected.
			long freeGB = new System.IO.DriveInfo("/").TotalFreeSpace / (1024 * 1024 * 1024);
			Assert.Contains(freeGB > 20 ? "HDD Free space is SUFFICIENT.." : "Minimum Free space should be atleast 20 GB", output);
			Assert.Contains("C: Drive Free Space : " + freeGB + " GB", program.LogText);
		}

		[Theory]
		[InlineData("TotalPhysicalMemory=3221225472", "Aborting, INSUFFICIENT RAM Please upgrade. Minimum RAM should be atleast 4 GB")]
		[InlineData("", "Aborting, Getting Error while checking Available RAM")]
		public void RamBelowMinimumOrUnreadableStopsTheStart( string computerSystem, string expected )
		{
			string wmi = Path.Combine(program.Folder, "wmi");
			Directory.CreateDirectory(wmi);
			// 3221225472 bytes is 3 GB, under the 4 GB minimum. An empty file gives no instance,
			// which the program reports as an error reading RAM.
			File.WriteAllText(Path.Combine(wmi, "Win32_ComputerSystem.txt"), computerSystem);
			program.EnvironmentVariables["WMI_STANDIN_DIR"] = wmi;

			string output = program.Run("");

			Assert.Contains(expected, output);
			// Either failure must stop the run before the disk check.
			Assert.DoesNotContain("Checking Available HDD Free space", output);
		}

		[Theory]
		[InlineData(true, true, "Error: Windows is not Genuine, Aborting installation")]
		[InlineData(false, true, "Aborting process, Couldn't Find buildVersion.property File")]
		[InlineData(true, false, "RemConfig.ind file")]
		public void DefaultModeNeedsBothFilesBeforeTheGenuineWindowsCheck( bool property, bool remConfig, string expected )
		{
			// Both files are written, then the case removes one; with both present, the run
			// reaches the genuine check.
			writeInstallFiles();
			if ( !property )
				File.Delete(Path.Combine(program.Folder, "buildVersion.property"));
			if ( !remConfig )
				File.Delete(Path.Combine(program.Folder, "RemConfig.ind"));

			string output = program.Run("");

			Assert.Contains(expected, output);
			if ( !remConfig )
				Assert.Contains("Couldn't find " + program.Folder + "/RemConfig.ind file", output);
		}

		[Fact]
		public void PropertyFileNotMadeWithTheKeyStopsTheStart()
		{
			writeInstallFiles();
			// Bytes not encrypted with the program's key and IV must stop the run before the
			// genuine check.
			File.WriteAllBytes(Path.Combine(program.Folder, "buildVersion.property"), new byte[32]);

			string output = program.Run("");

			Assert.Contains("Aborting, Exception while reading build.Property file", output);
			Assert.DoesNotContain("Genuine", output);
		}

		[Fact]
		public void StandaloneNeedsNeitherFile()
		{
			// Neither file is written, yet standalone mode reaches the genuine check.
			string output = program.Run("/standalone");

			Assert.Contains("Standalone Agent, proceeding with installation", output);
			Assert.Contains("Error: Windows is not Genuine, Aborting installation", output);
		}

		[Fact]
		public void SilentWritesOnlyTheStartToTheConsoleAndTheRestToTheLog()
		{
			writeInstallFiles();

			string output = program.Run("/silent");

			// The last console line must be the disk check; later messages, down to the genuine
			// refusal, appear only in the log.
			string[] lines = output.Trim().Split('\n');
			Assert.EndsWith("HDD Free space is SUFFICIENT..", lines[lines.Length - 1]);
			Assert.Contains("Proceeding with silent installation", program.LogText);
			Assert.Contains("Error: Windows is not Genuine. Aborting installation", program.LogText);
		}

		[Theory]
		[InlineData("/foo", "Invalid aurguments supplied. Aborting Installation.")]
		[InlineData("/standalone /uninstall", "Invalid aurguments supplied. Aborting Installation.")]
		[InlineData("/standalone /uninstalloff", "Error: Windows is not Genuine, Aborting installation")]
		public void ArgumentsOtherThanTheModesAreRefused( string arguments, string expected )
		{
			writeInstallFiles();

			// /uninstall together with /standalone is refused, while /uninstalloff is accepted.
			string output = program.Run(arguments);

			Assert.Contains(expected, output);
		}

		[Fact]
		public void SecondInstanceStopsWhileTheMutexIsHeld()
		{
			// Mono's named mutexes hold within one process only, so the instance that holds it is this one
			bool isNew;
			// Taking the program's mutex before Main runs makes Main find it held; finally
			// releases it even if Main throws.
			using ( Mutex held = new Mutex(true, "automated_agent_installer", out isNew) )
			{
				// Main runs in this process, so its data folder comes from this process's
				// environment, reset afterwards; standard input is made empty.
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(program.Folder, "data"));
				Console.SetIn(new StringReader(""));
				try
				{
					Program.Main(new string[0]);
				}
				finally
				{
					Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
					held.ReleaseMutex();
				}
				Assert.Contains("Another instance of Automated Installer is already running.", program.LogText);
				// The second instance stops before it logs its version line.
				Assert.DoesNotContain("Agent Installer Version", program.LogText);
			}
		}
	}
}
