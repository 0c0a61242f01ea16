/*
 * Checks a Windows machine, installs the runtimes the agent needs, and then runs the agent
 * installer, all from one console program. Main takes a named mutex, checks RAM and free space on
 * C:, and decrypts the build property file into the static URL and hash fields. It then calls
 * install, which validates the arguments and RemConfig.ind, requires genuine Windows and removes
 * any agent already present. proceedWithAgentInstaller checks the OS and installs missing .NET,
 * VC++ 2015 and VC++ 2013 runtimes. It then enables TLS 1.2 and launches the agent setup from a
 * local or downloaded zip, and each installer must pass a publisher-signature check or a SHA-256
 * match first. The steps share static fields such as stanaloneFlag, is64BitOS, detectedOSVersion
 * and check, so Main's order of calls must be kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Ionic.Zip;
using System.Reflection;

namespace Automated_Agent_Installer
{
	/// <summary>
	/// Every member is static. The fields act as shared state that Main and install fill in before
	/// the checking and installing helpers read them.
	/// </summary>
	class Program
	{
		// Max Log File size is 100 MB. It is a constant value
		private const long maxiMumLogFileSizeinKB = 1024L * 100L;
		// LogName of custom Event Log; we have choosen Setup
		private const string logName = "Setup";
		// number of days the log entries are retained
		private const int totalLogRetentionDays = 30;
		// source name which will be used to write to this setup log
		private const string sourceName = "inDefendBusinessClientDeploymentLogger";
		// This flag is to indicate manual process is running or  not
		// Manual true means this process is invoked manually and show UI
		// Manual false means this process is invoked programmatically and not show UI
		public static bool manualFlag = false;

		//to store file name

		public static string FileName;

		// event logger of the setup log
		private static EventLog mainLogger;

		// arguments of the KB patch installation
		public static string arg;

		// path of the installer log file
		public static string logFilePath;

		// time at which the agent installation was started
		private static long installationstarttime;

		/// <summary>
		/// Mirrors the native genuine-state enumeration, with members numbered from 0 upward. Their
		/// order must not change, or the value written back by SLIsGenuineLocal would be read as a
		/// different state. IsGenuineWindows treats only the zero member as genuine and uses the
		/// last member as its starting value.
		/// </summary>
		public enum SL_GENUINE_STATE
		{
			SL_GEN_STATE_IS_GENUINE = 0,
			SL_GEN_STATE_INVALID_LICENSE,
			SL_GEN_STATE_TAMPERED,
			SL_GEN_STATE_OFFLINE,
			SL_GEN_STATE_LAST

		}

		/// <summary>
		/// Key and IV bytes for decrypt256 come from UTF-8 text, so changing either string changes
		/// the bytes used. The property file on disk decrypts only with the same key and IV bytes
		/// that encrypted it.
		/// </summary>
		static byte[] key = System.Text.Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_AES_KEY____");
		static byte[] iv = System.Text.Encoding.UTF8.GetBytes("REPLACE_16B_IV__");

		/// confirms that windows installation is genuine (valid) or not
		/// <param name="slid">Software Licensing Service ID </param>
		/// <param name="genuineState">The genuine state of the installed copy of Windows</param>
		/// <param name="val3">Reserved for future use. This parameter must be IntPtr.Zero.</param>
		/// <returns>Success/Failure of the call </returns>
		[DllImport("Slwga.dll", SetLastError = false)]
		internal static extern uint SLIsGenuineLocal(ref Guid slid, [In, Out] ref SL_GENUINE_STATE genuineState, IntPtr val3);

		/// <summary>
		/// Returns the handle of the console window attached to this process. install passes it to
		/// ShowWindow to hide the window for /silent runs or show it otherwise.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetConsoleWindow();

		/// <summary>
		/// install passes only 0, which hides the window, and 1, which shows it normally.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		// HRESULT MsiInstallProduct(LPCTSTR szPackagePath,LPCTSTR szCommandLine);
		[DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern uint MsiInstallProduct([MarshalAs(UnmanagedType.LPWStr)]string packagePath, [MarshalAs(UnmanagedType.LPWStr)]string commandLine);

		// LONG WinVerifyTrust(HWND hwnd, GUID *pgActionID, LPVOID pWVTData); 0 when the file's signature over its content is valid and trusted
		[DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
		private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, WINTRUST_DATA pWVTData);

		/// <summary>
		/// Declared as a class with sequential layout so that Marshal.StructureToPtr can copy it
		/// into unmanaged memory. With CharSet.Unicode the path is marshaled as a wide-string
		/// pointer, which verifyFileSignature releases again through DestroyStructure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class WINTRUST_FILE_INFO
		{
			/// <summary>
			/// The native API reads this size to know which structure layout it was given. It is
			/// computed from this class's marshaled layout, so adding or reordering fields changes
			/// it.
			/// </summary>
			public int cbStruct = Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
			public string pcwszFilePath;
			/// <summary>
			/// Left at zero so the API opens the file by the path in pcwszFilePath.
			/// </summary>
			public IntPtr hFile = IntPtr.Zero;
			public IntPtr pgKnownSubject = IntPtr.Zero;
		}

		/// <summary>
		/// Passed to WinVerifyTrust as a class, so it marshals by reference as the pointer the
		/// native call expects. pFile must point to an unmanaged copy of WINTRUST_FILE_INFO before
		/// the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class WINTRUST_DATA
		{
			public int cbStruct = Marshal.SizeOf(typeof(WINTRUST_DATA));
			public IntPtr pPolicyCallbackData = IntPtr.Zero;
			public IntPtr pSIPClientData = IntPtr.Zero;
			public int dwUIChoice = 2;			// WTD_UI_NONE
			public int fdwRevocationChecks = 0;	// WTD_REVOKE_NONE, the certificate chain is checked in validatePublisherName
			public int dwUnionChoice = 1;		// WTD_CHOICE_FILE
			/// <summary>
			/// Set by verifyFileSignature to an unmanaged block holding the file info, and freed by
			/// that same method after the call.
			/// </summary>
			public IntPtr pFile;
			public int dwStateAction = 0;		// WTD_STATEACTION_IGNORE
			public IntPtr hWVTStateData = IntPtr.Zero;
			public IntPtr pwszURLReference = IntPtr.Zero;
			public int dwProvFlags = 0;
			public int dwUIContext = 0;
			public IntPtr pSignatureSettings = IntPtr.Zero;
		}

		/// <summary>
		/// install sets this to the application base directory, which ends in a separator, so
		/// "RemConfig.ind" can be appended directly.
		/// </summary>
		public static string installerPath = "";

		// This flag is to check all the process result
		// Flag will determine the result of each process And Failure of any prcess would stop next process to run
		// check true means last process was OKAY.
		// check false means Some last process was Failed and next process should not run.
		public static bool check = false;
		// This flag is to achieve silent installation
		// consoleFlag true means all output will print on consel windows
		// consoleFlag false means no outPut to print on consel windows
		public static bool consoleFlag = true;

		public static string connectionString = "file.ABC";

		//To handle version specific configurations
		private static char[] versionDelimeter = new char[] { '.' };

		//To keep track of script version
		public static string automatedInstallerPackageVersion = "2.3.2";

		// To trigger uninstall if already any version of agent already found
		private static bool triggerUninstallIfAlreadyFound = true;

		// To automatically determin 32 Bit or 64 bit OS based on .Net Programming language only.
		private static bool is64BitOS = false;

		//To identify the current version of OS.
		private static double detectedOSVersion = -1;

		// To store BAT file running path (current Folder)
		private static string currentFolderPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

		//Define Temp folder input path
		private static string tempFolderPath = Path.Combine(Path.GetTempPath(), "inDefend_Automated_installer"); // Existing

		//To store url value for different OS version
		private static string url = "";

		//To check with urlForWindows7or10 (To check for url of Windows 7 or 10 )
		private static string urlForWindows7or10 = "";

		//To check with urlForWindows11 (To check for url of Windows 11)
		private static string urlForWindows11 = "";

		//To check with urlForWindowsSAM (To check for url of Windows Server like 2008, 2012, 2016 etc.)
		private static string urlForWindowsSAM = "";

		//To check with urlForDotNet45 (To check for url of dot net 4.5)
		private static string urlForDotNet45 = "";

		//To check with urlForVcRedistx64_2015 (To check for url of vc_redistx64_2015 )
		private static string urlForVcRedistx64_2015 = "";

		//To check with urlForVcRedistx86_2015 (To check for url of vc_redistx86_2015)
		private static string urlForVcRedistx86_2015 = "";

		//To check with urlForVcRedistx64_2013 (To check for url of vc_redistx64_2013 )
		private static string urlForVcRedistx64_2013 = "";

		//To check with urlForVcRedistx86_2013 (To check for url of vc_redistx86_2013)
		private static string urlForVcRedistx86_2013 = "";

		//To check with urlForKB3033929_x64 (To check for url of KB3033929_x64)
		private static string urlForKB3033929_x64 = "";

		//To check with urlForKB3033929_x86 (To check for url of KB3033929_x86)
		private static string urlForKB3033929_x86 = "";

		//To check file hash of dotnet4.6 exe
		private static string fileHashDotnet46 = "";

		//To check file hash of dotnet4.5 exe
		private static string fileHashDotnet45 = "";

		//To check file hash of vc_redist_x64_2015 
		private static string fileHash_vc_redistx64_2015 = "";

		//To check file hash of vcredist2015 
		private static string fileHash_vc_redistx86_2015 = "";

		//To check file hash of vcredist_x64_2013 exe
		private static string fileHash_vcredist_x64_2013 = "";

		//To check file hash of vcredist_x86_2013 exe
		private static string fileHash_vcredist_x86_2013 = "";

		//To check file hash of Windows6.1-KB3033929-x64.msu
		private static string fileHash_KB3033929_x64 = "";

		//To check file hash of Windows6.1-KB3033929-x86.msu
		private static string fileHash_KB3033929_x86 = "";

		//flag for Indefend Standalone Installation
		private static bool stanaloneFlag = false;

		//flag for Indefend inDefend - silent Installation
		private static bool silentFlag = false;

		//To store indefend installer zip file name
		private static string indefendInstallerZipFile = "";

		//To store path of the encrypted build property file
		private static string buildPropertyfileName = currentFolderPath + "\\buildVersion.property";

		/// <summary>
		/// Runs the whole installation in a fixed order: single-instance check, log path,
		/// temp-folder reset, hardware checks, property-file decoding, then install. Each failing
		/// stage logs, waits for Enter through holdScreen unless /silent was given, and returns.
		/// Later stages therefore never run after an earlier one has failed.
		/// </summary>
		public static void Main( string[] args )
		{
			// writeLog appends to this path, so it must be set before any other step logs. A
			// writeLog call made before this line would pass a null path to File.AppendAllText and
			// throw.
			logFilePath = Environment.GetFolderPath(
			 Environment.SpecialFolder.LocalApplicationData
			 );
			// The log therefore lives in the running user's local application data folder, such as
			// %LOCALAPPDATA%, not beside the executable.
			logFilePath += @"\indefend_Automated_Installer_Log.txt";

			bool isnew;
			// initiallyOwned true gives this process ownership when it creates the mutex. isnew is
			// false when another process already holds a mutex with this name, which is how a
			// second copy detects the first.
			Mutex instance = null;
			try
			{
				// name the Mutex so that we can find/use it from other apps
				instance = new Mutex(true, "automated_agent_installer", out isnew);

				// A second copy stops here. Because silentFlag is not yet set at this point, the
				// holdScreen call always waits for Enter.
				if (!isnew)
				{
					consoleLog("Another instance of Automated Installer is already running.");
					writeLog("Another instance of Automated Installer is already running.", EventLogEntryType.Error);
					holdScreen();
					//No need to wait the GC to collect it.
					return;
				}
			}
			catch (Exception MutexException)
			{
				// If creating the mutex throws, the error is only logged and, after holdScreen,
				// execution falls through to the installation. An exception here therefore does
				// not stop the run.
				consoleLog("Exception while checking automated installer is already running.... " + MutexException.ToString());
				writeLog("Exception while checking automated installer is already running...." + MutexException.ToString(), EventLogEntryType.Error);
				holdScreen();
			}
			try
			{
				// The temp folder is deleted and recreated before anything is downloaded, so files
				// left by a previous run cannot be picked up. install's File.Copy of RemConfig.ind
				// depends on this, because it does not overwrite an existing file.
				cleanUp();
				Directory.CreateDirectory(tempFolderPath);
				consoleLog("Agent Installer Version : " + automatedInstallerPackageVersion);
				writeLog("Agent Installer Version : " + automatedInstallerPackageVersion, EventLogEntryType.Information);
				// Only args[0] is inspected here, so /standalone and /silent cannot both be set.
				// Both comparisons go through ToLowerInvariant, so /STANDALONE is accepted as
				// well.
				if ( args.Length > 0 )
				{
					if ( args[0].ToLowerInvariant().Equals("/standalone") )
					{
						stanaloneFlag = true;
						consoleLog("Indefend Standalone Agent, proceeding with installation");
						writeLog("Indefend Standalone Agent, proceeding with installation", EventLogEntryType.Information);
					}
				}
				// silentFlag makes every later holdScreen call skip its ReadLine. Console output
				// is turned off separately in install, through consoleFlag.
				if (args.Length > 0)
				{
					if (args[0].ToLowerInvariant().Equals("/silent"))
					{
						silentFlag = true;
						writeLog("Proceeding with silent installation ", EventLogEntryType.Information);
					}
				}
				consoleLog("Checking Available RAM............");
				writeLog("Checking Available RAM............",EventLogEntryType.Information);
				// checkAvailableRAM returns installed physical memory in binary gigabytes, or -1
				// if WMI returns no object; a query exception jumps to the catch below. The limit
				// is 3.5, not the 4 GB the message names. For example, 4,294,967,296 bytes gives
				// 4.0 and passes, and 3,758,096,384 bytes gives 3.5 and fails because the test is
				// strictly greater.
				double availableRAM = checkAvailableRAM();
				if ( availableRAM > 0)
				{
					if ( availableRAM > 3.5)
					{
						consoleLog("RAM is SUFFICIENT..");
						writeLog("RAM is SUFFICIENT..",EventLogEntryType.Information);
					}
					else
					{
						consoleLog("Aborting, INSUFFICIENT RAM Please upgrade. Minimum RAM should be atleast 4 GB");
						writeLog("Aborting, INSUFFICIENT RAM Please upgrade. Minimum RAM should be atleast 4 GB",EventLogEntryType.Error);
						holdScreen();
						return;
					}	
				}
				else
				{
					consoleLog("Aborting, Getting Error while checking Available RAM");
					writeLog("Aborting, Getting Error while checking Available RAM",EventLogEntryType.Error);
					holdScreen();
					return;
				}
				consoleLog("Checking Available HDD Free space............");
				writeLog("Checking Available HDD Free space............",EventLogEntryType.Information);
				// Free space is measured on C:\ only, in whole gigabytes. -1 means no ready drive
				// with that exact name was found.
				double availableHDDSize = checkTotalHDDSize(@"C:\");
				if ( availableHDDSize > 0)
				{
					// Standalone installs need more than 5 GB free and all other installs need
					// more than 20 GB. Both tests are strictly greater, so exactly 20 whole
					// gigabytes fails the second one.
					if (stanaloneFlag == true)
					{
						if ( availableHDDSize > 5)
						{
							consoleLog("HDD Free space is SUFFICIENT..");
							writeLog("HDD Free space is SUFFICIENT..",EventLogEntryType.Information);
						}
						else
						{
							consoleLog("Aborting, Please upgrade HDD free space. Minimum Free space should be atleast 5 GB");
							writeLog("Aborting, Please upgrade HDD free space. Minimum Free space should be atleast 5 GB",EventLogEntryType.Error);
							holdScreen();
							return;
						}
					}
					else
					{
						if (availableHDDSize > 20)
						{
							consoleLog("HDD Free space is SUFFICIENT..");
							writeLog("HDD Free space is SUFFICIENT..",EventLogEntryType.Information);
						}
						else
						{
							consoleLog("Aborting, Please upgrade HDD free space. Minimum Free space should be atleast 20 GB");
							writeLog("Aborting, Please upgrade HDD free space. Minimum Free space should be atleast 20 GB",EventLogEntryType.Error);
							holdScreen();
							return;
						}
					}
				}
				else
				{
					consoleLog("Aborting, Getting Error while checking HDD Free Space");
					writeLog("Aborting, Getting Error while checking HDD Free Space",EventLogEntryType.Error);
					holdScreen();
					return;
				}
			}
			catch (Exception exc)
			{
				// Any exception from the checks above aborts the run, including one thrown by
				// writeLog itself or by a WMI query.
				consoleLog("Aborting process, Exception while checking RAM and HDD Free Space, " + exc.ToString());
				writeLog("Aborting porcess, Exception while checking RAM and HDD Free Space, " + exc.ToString(), EventLogEntryType.Error);
				holdScreen();
				return;
			}
			try
			{
				// The property file is read only for non-standalone runs. In standalone mode every
				// URL and hash field stays empty, so the SHA-256 fallbacks can never match a
				// 64-character hash and local installers must pass the signature check instead.
				if ( stanaloneFlag == false)
				{
					if ( System.IO.File.Exists(buildPropertyfileName) )
					{
						// The file is AES-decrypted as a whole with the class key and IV, then
						// read as ASCII text. Any exception during decryption is caught below and
						// aborts the run.
						byte[] encryptedData = System.IO.File.ReadAllBytes(buildPropertyfileName);
						string fileData = System.Text.Encoding.ASCII.GetString(decrypt256(encryptedData, key, iv));
						// Lines are split on '\n' only; a '\r' left by Windows line endings is
						// removed by the Trim calls. Each line is matched by substring in the
						// else-if order below and the first branch whose name it contains wins. A
						// new key whose name contains an earlier key's name would therefore be
						// captured by the earlier branch.
						foreach ( string line in fileData.Split('\n') )
						{
							
							if (line.Contains("Windows7or10"))
							{
								// The value is everything after the last '=' on the line, trimmed.
								// For example, "Windows7or10 = abc" stores "abc".
								urlForWindows7or10 = line.Substring(line.LastIndexOf('=') + 1);
								urlForWindows7or10 = urlForWindows7or10.Trim();
							}
							else if (line.Contains("Windows11"))
							{
								urlForWindows11 = line.Substring(line.LastIndexOf('=') + 1);
								urlForWindows11 = urlForWindows11.Trim();
							}
							else if ( line.Contains("WindowsSAM") )
							{
								urlForWindowsSAM = line.Substring(line.LastIndexOf('=')+1);
								urlForWindowsSAM = urlForWindowsSAM.Trim();
							}
							else if ( line.Contains("dotnet46_x86_x64") )
							{
								// Hash entries are later compared with getSHA256Hash output by
								// exact string equality. They must therefore be 64 uppercase hex
								// characters.
								fileHashDotnet46 = line.Substring(line.LastIndexOf('=')+1);
								fileHashDotnet46 = fileHashDotnet46.Trim();
							}
							else if ( line.Contains("dotnet45_x86_x64") )
							{
								fileHashDotnet45 = line.Substring(line.LastIndexOf('=')+1);
								fileHashDotnet45 = fileHashDotnet45.Trim();
							}
							else if ( line.Contains("vc_x64_2015") )
							{
								fileHash_vc_redistx64_2015 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_vc_redistx64_2015 = fileHash_vc_redistx64_2015.Trim();
							}
							else if ( line.Contains("vc_x86_2015") )
							{
								fileHash_vc_redistx86_2015 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_vc_redistx86_2015 = fileHash_vc_redistx86_2015.Trim();
							}
							else if ( line.Contains("vc_x64_2013") )
							{
								fileHash_vcredist_x64_2013 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_vcredist_x64_2013 = fileHash_vcredist_x64_2013.Trim();
							}
							else if ( line.Contains("vc_x86_2013") )
							{
								fileHash_vcredist_x86_2013 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_vcredist_x86_2013 = fileHash_vcredist_x86_2013.Trim();
							}
							else if ( line.Contains("Windows_KB3033929_x64") )
							{
								fileHash_KB3033929_x64 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_KB3033929_x64 = fileHash_KB3033929_x64.Trim();
							}
							else if ( line.Contains("Windows_KB3033929_x86") )
							{
								fileHash_KB3033929_x86 = line.Substring(line.LastIndexOf('=')+1);
								fileHash_KB3033929_x86 = fileHash_KB3033929_x86.Trim();
							}
							else if ( line.Contains("dotnet45_url") )
							{
								// None of the _url names contains an earlier branch's name as a
								// substring, so each of them reaches its own branch.
								urlForDotNet45 = line.Substring(line.LastIndexOf('=')+1);
								urlForDotNet45 = urlForDotNet45.Trim();
							}
							else if ( line.Contains("vc_redistx64_2015_url") )
							{
								urlForVcRedistx64_2015 = line.Substring(line.LastIndexOf('=')+1);
								urlForVcRedistx64_2015 = urlForVcRedistx64_2015.Trim();
							}
							else if ( line.Contains("vc_redistx86_2015_url") )
							{
								urlForVcRedistx86_2015 = line.Substring(line.LastIndexOf('=')+1);
								urlForVcRedistx86_2015 = urlForVcRedistx86_2015.Trim();
							}
							else if ( line.Contains("vc_redistx64_2013_url") )
							{
								urlForVcRedistx64_2013 = line.Substring(line.LastIndexOf('=')+1);
								urlForVcRedistx64_2013 = urlForVcRedistx64_2013.Trim();
							}
							else if ( line.Contains("vc_redistx86_2013_url") )
							{
								urlForVcRedistx86_2013 = line.Substring(line.LastIndexOf('=')+1);
								urlForVcRedistx86_2013 = urlForVcRedistx86_2013.Trim();
							}
							else if ( line.Contains("KB3033929_x64_url") )
							{
								urlForKB3033929_x64 = line.Substring(line.LastIndexOf('=')+1);
								urlForKB3033929_x64 = urlForKB3033929_x64.Trim();
							}
							else if ( line.Contains("KB3033929_x86_url") )
							{
								urlForKB3033929_x86 = line.Substring(line.LastIndexOf('=')+1);
								urlForKB3033929_x86 = urlForKB3033929_x86.Trim();
							}
						}                       
					}
					else
					{
						// Without this file a non-standalone run has no download URLs or hashes,
						// so it stops here.
						consoleLog("Aborting process, Couldn't Find buildVersion.property File");
						writeLog("Aborting process, Couldn't Find buildVersion.property file", EventLogEntryType.Error);
						holdScreen();
						return;
					}
				}
			}
			catch ( Exception ex )
			{
				consoleLog("Aborting, Exception while reading build.Property file, " + ex.ToString());
				writeLog("Aborting, Exception while reading build.Property file"+ ex.ToString(), EventLogEntryType.Error);
				holdScreen();
				return;
			}
			try
			{
				// is64BitOS must be set before install, because every runtime and update stage
				// reads it to choose between x64 and x86 files.
				is64BitOS = is64OS();
				install(args);
			}
			catch (Exception exe)
			{
				consoleLog(exe.ToString());
				writeLog(exe.ToString(), EventLogEntryType.Error);
				holdScreen();
				return;
			}
			// install catches its own exceptions, so a failure inside it also ends here, where the
			// temp folder with any downloads is removed.
			cleanUp();
			holdScreen();
			//Prevent the OS to release the Mutex until the application is running
			GC.KeepAlive(instance);
		}

		/// <summary>
		/// Method to automatically determine OS type (32 Bit or 64 Bit) based on .Net code
		/// </summary>
		/// <returns>yes if 64 bits else false</returns>
		public static bool is64OS()
		{
			// IntPtr.Size is 8 only in a 64-bit process, so the result reflects the bitness of
			// this process. A 32-bit build running on 64-bit Windows reports false and takes the
			// x86 paths.
			if ( IntPtr.Size == 8 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Validates the command line and the checks that do not depend on the OS version, then
		/// calls proceedWithAgentInstaller. Every abort is a plain return, and every exception is
		/// caught and logged here, so the caller only sees that the method returned.
		/// </summary>
		public static void install( string[] args )
		{
			try
			{
				// BaseDirectory is the executable's folder, so RemConfig.ind is looked up there.
				// The runtime installers and fileHash.txt used later are instead resolved against
				// the current working directory.
				installerPath = AppDomain.CurrentDomain.BaseDirectory;
				string remconfigFilePath = installerPath + "RemConfig.ind";
				manualFlag = false;     // Initializing the manualFlag
				if ( stanaloneFlag == false )
				{
					if (File.Exists(remconfigFilePath))
					{
						try
						{
							// The copy depends on Main having just recreated an empty temp folder.
							// A copy error is printed to the console but not written to the log
							// file, and the run continues.
							File.Copy(remconfigFilePath, Path.Combine(tempFolderPath, "RemConfig.ind"));
						}
						catch (Exception e)
						{
							consoleLog("Error while copying RemConfig.ind file");
						}
					}
					else
					{
						consoleLog("Couldn't find " + remconfigFilePath + " file");
						writeLog("Couldn't find " + remconfigFilePath + " file", EventLogEntryType.Error);
						return;
					}                    
				}
				// The handle is captured before the argument branches so that both the silent and
				// the interactive path can change the window state.
				var handle = GetConsoleWindow();
				//if any command line arguement is supplied with the script file
				if (args != null && args.Length > 0)
				{
					writeLog("Argument:" + args[0].ToLowerInvariant() + " used to install", EventLogEntryType.Information);
					// For /silent, RemConfig.ind must exist beside the executable. consoleFlag
					// false then silences consoleLog for the rest of the run, while writeLog keeps
					// writing to the file and the console window is hidden.
					if ( ( args[0].ToLowerInvariant().Equals("/silent")) )
					{
						try
						{
							if ( File.Exists(remconfigFilePath) )
							{
								writeLog("RemConfig.ind file present, proceeding with installation", EventLogEntryType.Information);
								consoleFlag = false;
								ShowWindow(handle, 0);
							}
							else
							{
								writeLog("RemConfig.ind file not present at location " + AppDomain.CurrentDomain.BaseDirectory + ", aborting installation", EventLogEntryType.Error);
								return;                                
							}
						}
						catch (Exception ex)
						{
							writeLog("Exception is " + ex.StackTrace + ex.Message, EventLogEntryType.Error);
						}
					}
					else if (( args[0].ToLowerInvariant().Equals("/standalone")) )
					{
						//Do Nothing
					}
					else 
					{
						// Any other first argument aborts the install. Matching is
						// case-insensitive, so /SILENT is accepted but /quiet is not.
						consoleLog("Invalid aurguments supplied. Aborting Installation.");
						writeLog("Invalid aurguments supplied. Aborting Installation.", EventLogEntryType.Information);
						return; 
					}

				}
				else
				{
					// With no arguments, RemConfig.ind must exist beside the executable and the
					// console window is shown, so progress stays visible.
					if ( File.Exists(remconfigFilePath) )
					{
						writeLog("RemConfig.ind file present, proceeding with installation", EventLogEntryType.Information);
						consoleLog("RemConfig.ind file present, proceeding with installation");
						ShowWindow(handle, 1);
					}
					else
					{
						writeLog("RemConfig.ind file not present at location " + AppDomain.CurrentDomain.BaseDirectory + ", aborting installation", EventLogEntryType.Error);
						consoleLog("RemConfig.ind file not present at location " + AppDomain.CurrentDomain.BaseDirectory + ", aborting installation");
						return;
					}
				}
				if (args != null && args.Length > 1)
				{
					// A second argument is accepted only as the exact, case-sensitive text
					// /uninstalloff. It makes an existing agent stop the install instead of being
					// removed; /UninstallOff, for example, aborts as an invalid argument.
					if ( args[1].Equals("/uninstalloff") )
					{
						triggerUninstallIfAlreadyFound = false;
					}
					else
					{
						consoleLog("Invalid aurguments supplied. Aborting Installation.");
						writeLog("Invalid aurguments supplied. Aborting Installation.", EventLogEntryType.Information);
						return; 
					}
				}
				// A failed or unavailable licensing check also counts as not genuine and stops the
				// install.
				if ( IsGenuineWindows() )
				{
					consoleLog("Genuine Windows");
					writeLog("Genuine Windows detected", EventLogEntryType.Information);
				}
				else
				{
					consoleLog("Error: Windows is not Genuine, Aborting installation");
					writeLog("Error: Windows is not Genuine. Aborting installation", EventLogEntryType.Information);
					return;
				}
				consoleLog("triggerUninstallIfAlreadyFound : " + triggerUninstallIfAlreadyFound);
				consoleLog("Agent Installer Version: " + automatedInstallerPackageVersion);
				writeLog("Checking if Agent is already installed or not", EventLogEntryType.Information);
				bool isAlreadyPresent = false;
				// if Agent alreay install , uninstall/abort installation method will be called.
				isAlreadyPresent = isAgentAlreadyPresent();
				// When an agent is found, it is either removed first or the install stops,
				// depending on triggerUninstallIfAlreadyFound.
				if ( isAlreadyPresent == true)
				{
					if ( triggerUninstallIfAlreadyFound == true )
					{
						consoleLog("Agent is already installed. Uninstalling previous installation...");
						writeLog("Agent is already installed. Uninstalling previous installation...", EventLogEntryType.Error);
						uninstall();
						// uninstall reports neither success nor failure, so the registry check is
						// repeated to decide whether the old agent is really gone.
						if ( isAgentAlreadyPresent() )
						{
							consoleLog("Problem while removing previous installation. Installation Aborted.");
							writeLog("Problem while removing previous installation. Installation Aborted.", EventLogEntryType.Error);
							return;
						}
						else
						{
							consoleLog("Uninstallation complete");
							writeLog("Uninstallation complete", EventLogEntryType.Error);
						}
					}
					else
					{
						consoleLog("Agent is already installed. Installation Aborted.");
						writeLog("Agent is already installed. Installation Aborted.", EventLogEntryType.Error);
						return;
					}
				}
				writeLog("Proceeding with Agent Installation", EventLogEntryType.Information);
				proceedWithAgentInstaller();
			}
			catch (Exception exc)
			{
				consoleLog("Error while installating. " + exc.StackTrace + exc.Message);
				writeLog("Aborting process, could not install Agent " + exc.Message + exc.StackTrace, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Method to install Agent
		/// </summary>
		private static void proceedWithAgentInstaller()
		{
			// Runs the OS-dependent stages in order: OS check, antivirus report, .NET on Windows 7
			// only, VC++ 2015, VC++ 2013 and TLS 1.2. It then installs the agent from a local or
			// downloaded zip and finally checks the agent's own event log. Each failing stage
			// returns at once, and isNetInstalled is reused as the result flag for every
			// prerequisite.
			bool isNetInstalled = false;
			//check if the OS is compatible
			try
			{
				// checkWindowsOS must run first because it sets detectedOSVersion, which the .NET
				// check and the URL choice below read. On Windows 7 it may also install the
				// required KB update, and exceptions from that path are caught here and end the
				// run.
				if (checkWindowsOS() == false)
				{
					consoleLog("CRITICAL: OS is not supported.");
					writeLog("CRITICAL: OS is not supported.", EventLogEntryType.Information);
					return;
				}
				else
				{
					consoleLog("OKAY: OS is compatible and supported.");
					writeLog("OKAY: OS is compatible and supported.", EventLogEntryType.Information);
				}
			}
			catch ( Exception winEx )
			{
				consoleLog("Error: Problem while checking windows version.");
				writeLog("Error: Problem while checking windows version. " + winEx.StackTrace + winEx.Message, EventLogEntryType.Error);
				return;
			}
			//Check OS type
			if ( is64BitOS == true )
			{
				consoleLog("Operating System is 64 bit");
				writeLog("Operating System is 64 bit", EventLogEntryType.Information);
			}
			else
			{
				consoleLog("Operating System is 32 bit");
				writeLog("Operating System is 32 bit", EventLogEntryType.Information);
			}            
			// Product names come from the security center WMI class. Duplicates and names
			// containing "windows defender" are left out of the count. More than one remaining
			// product only produces a warning entry, and the install continues.
			List<string> antiVirusName = getAntivirusList("displayName");
			int av_count = 0;
			List<string> antivirusNames = new List<string>();
			foreach (string element in antiVirusName)
			{
				consoleLog(element + " in system detected");
				writeLog(element + " in system detected", EventLogEntryType.Information);
				if ( !element.ToLower().Contains("windows defender") )
				{
					if ( !antivirusNames.Contains(element) )
					{
						antivirusNames.Add(element);
					}
				}
			}
			if ( antivirusNames.Count > 1 )
			{
				consoleLog("WARNING: More than one antivirus (Windows defender not counted) has been detcted in system.");
				writeLog("WARNING: More than one antivirus (Windows defender not counted) has been detcted in system. Aborting installation", EventLogEntryType.Warning);
			}
			consoleLog("Detected OS Version for .net check: " + detectedOSVersion);
			writeLog("Detected OS Version for .net check: " + detectedOSVersion, EventLogEntryType.Error);
			isNetInstalled = true;
			// detectedOSVersion is 0 for servers, so among the accepted versions this runs only
			// for Windows 7. Versions 8.1, 10 and 11 skip the .NET stage with isNetInstalled left
			// true.
			if (detectedOSVersion < 8 && detectedOSVersion != 0)
			{
				isNetInstalled = checkAndInstallDotNetOnWindows7();
			}
			if (isNetInstalled == false)
			{
				consoleLog("CRITICAL: Issue detected while checking/installing .net. Please check the state of Dot Net. Aborting Process..");
				writeLog("CRITICAL: Issue detcted while checking/installing .net. Please check the state of Dot Net. Aborting Process..", EventLogEntryType.Error);
				return;
			}
			//We will now check for VC++ 2015 and install it if required
			isNetInstalled = checkAndInstallVC2015();

			// isNetInstalled now holds the VC++ 2015 result. The 2013 stage below runs only when
			// this one succeeded.
			if (isNetInstalled == false)
			{
				consoleLog("Aborting process, could not install vc++ 2015");
				writeLog("Aborting process, could not install vc++ 2015", EventLogEntryType.Error);
				return;
			}

			//We will now check for VC++ 2013 and install it if required
			isNetInstalled = checkAndInstallVC2013();
			if ( isNetInstalled == false )
			{
				consoleLog("Aborting process, could not install vc++ 2013");
				writeLog("Aborting process, could not install vc++ 2013", EventLogEntryType.Error);
				return;
			}

			// Sets the machine-wide SCHANNEL client switch for TLS 1.2 before the agent download.
			// downloadingZipFile separately enables TLS 1.2 for requests made by this process.
			enableTLS12();

			// Counts the matching zip files beside the executable and records the last match in
			// indefendInstallerZipFile. Zero matches abort only standalone runs; other runs fall
			// through to the download branch. One match uses the local zip, and two or more abort.
			int files = getFilesList(currentFolderPath);
			if(files == 0)
			{
				if ( stanaloneFlag == true )
				{
					consoleLog("Aborting, Couldn't find Indefend Installer zip file for Standalone Agent");
					writeLog("Aborting, Couldn't find Indefend Installer zip file for Standalone Agent", EventLogEntryType.Error);
					return;
				}
			}
			else if(files == 1)
			{
				consoleLog("" + indefendInstallerZipFile + " Installer File Found, proceed to installation");
				writeLog("Installer File Found, proceed to installation", EventLogEntryType.Error);
			}
			else if(files > 1)
			{
				consoleLog("Aborting, Mutilple Indefend Installer zip file found");
				writeLog("Aborting, Mutilple Indefend Installer zip file found", EventLogEntryType.Error);
				return;
			}

			// takeAction becomes true only when the signature check or the hash fallback succeeds.
			// check is reset so that a true left by a runtime install cannot carry over.
			bool verifiedByDigitalSignature = false;
			bool takeAction = false;
			string fileHash = "";
			check = false;

			// The local branch is taken only when getFilesList stored a path.
			// indefendInstallerZipFile is still empty when nothing matched, which sends the run to
			// the download branch.
			if (File.Exists(indefendInstallerZipFile) && !string.IsNullOrEmpty(indefendInstallerZipFile))
			{
				// Returns the path of the last .exe or .msu entry extracted into the temp folder,
				// or null when the archive cannot be read or extracted.
				string fileName = extractZipFileAndDelete(indefendInstallerZipFile);
				if ( fileName == null )
				{
					consoleLog("Aborting, FAILED!! to extract inDefend.zip file ");
					writeLog("Aborting, FAILED!! to extract inDefend.zip file ", EventLogEntryType.Error);
					return;
				}
				
				writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
				// The setup passes when its Authenticode signature is valid, its chain is trusted
				// for code signing, and its subject CN contains the expected publisher text,
				// ignoring case. Otherwise the SHA-256 fallback below decides.
				verifiedByDigitalSignature = validatePublisherName(fileName, "data resolve");
				if ( verifiedByDigitalSignature )
				{
					writeLog("Digital Signature verified", EventLogEntryType.Information);
					takeAction = true;
				}
				else
				{
					string fileShaHash = "";

					// fileHash.txt is a relative path, resolved against the current working
					// directory rather than the executable's folder. When the file is missing,
					// fileShaHash stays empty, no hash matches, and the run ends with the
					// corrupted-file message.
					if (File.Exists("fileHash.txt"))
					{
						writeLog("Fetching File Hash value from fileHash.txt", EventLogEntryType.Information);
						fileShaHash = File.ReadAllText(@"fileHash.txt");
					}
					else
					{
						consoleLog("Aborting, Couldn't find fileHash.txt");
						writeLog("Aborting, Couldn't find fileHash.txt", EventLogEntryType.Error);
					}

					writeLog("Checking File Hash value........", EventLogEntryType.Information);
					fileHash = getSHA256Hash(fileName);
					// The comparison is exact and case-sensitive against the uppercase hex from
					// getSHA256Hash. The text file must therefore hold only the 64 hex characters,
					// with no trailing newline or lowercase letters.
					if (fileHash.Equals(fileShaHash))
					{
						writeLog("File Hash value verified", EventLogEntryType.Information);
						takeAction = true;
					}
				}

				if (takeAction)
				{
					// The start time is taken just before setup is launched, so
					// errorLogPresentInInBADept later reads only events written from this point
					// on.
					installationstarttime = DateTime.Now.Ticks;
					// manualFlag was set to false in install, so startProcess passes its quiet
					// switches. Any text the setup writes to standard error, or a nonzero exit
					// code, counts as failure.
					check = startProcess(fileName, manualFlag);
					if ( check == false)
					{
						consoleLog("Aborting process, could not install inDefend Agent");
						writeLog("Aborting process, could not install inDefend Agent", EventLogEntryType.Error);
						return;
					}
				}
				else
				{
					consoleLog("Aborting, Agent installer file is CORRUPTED");
					writeLog("Aborting, Agent installer file is CORRUPTED", EventLogEntryType.Error);
					return;
				}
			}
			else
			{
				//Adding to address the versioning requirements
				if ( detectedOSVersion == 7 || detectedOSVersion == 10 )
				{
					// Windows 7 and 10 share one download, while 11 and servers (0) each have
					// their own. Version 8.1 matches none of these branches, so url keeps its
					// initial empty string.
					url = urlForWindows7or10;
				}
				else if ( detectedOSVersion == 11)
				{
					url = urlForWindows11;
				}
				else if ( detectedOSVersion == 0 )
				{
					url = urlForWindowsSAM;
				}
				
				// In this branch the agent zip is saved under a fixed name in the temp folder and
				// extracted there, so the cleanUp call at the end of Main removes both.
				string downloadFileName = tempFolderPath + @"\inDefend_Agent.zip";
				consoleLog("Downloading inDefend Installer Zip");
				writeLog("Downloading inDefend Installer Zip file from url = " + url, EventLogEntryType.Information);
				bool downloaded;
				// Download errors are caught inside downloadingZipFile and arrive here as false.
				downloaded = downloadingZipFile(url, downloadFileName);
				if ( !downloaded )
				{
					consoleLog("Aborting, FAILED!! to download inDefend Installer");
					writeLog("Aborting, FAILED!! to downlaod inDefend Installer", EventLogEntryType.Error);
					return;
				}
				else
				{
					writeLog("Extracting inDefend_Agent.zip file", EventLogEntryType.Information);
					string fileName = extractZipFileAndDelete(downloadFileName);
					if ( fileName == null )
					{
						consoleLog("Aborting, FAILED!! to extract zip file, " + downloadFileName);
						writeLog("Aborting, FAILED!! to extract zip file, " + downloadFileName, EventLogEntryType.Error);
						return;
					}

					writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
					// Same verification as for a local zip: the publisher signature first, then
					// the SHA-256 value from fileHash.txt as the fallback.
					verifiedByDigitalSignature = validatePublisherName(fileName, "data resolve");
					if ( verifiedByDigitalSignature )
					{
						writeLog("Digital Signature verified", EventLogEntryType.Information);
						takeAction = true;
					}
					else
					{
						string fileShaHash = "";

						if (File.Exists("fileHash.txt"))
						{
							writeLog("Fetching File Hash value from fileHash.txt", EventLogEntryType.Information);
							fileShaHash = File.ReadAllText(@"fileHash.txt");
						}
						else
						{
							consoleLog("Aborting, Couldn't find fileHash.txt");
							writeLog("Aborting, Couldn't find fileHash.txt", EventLogEntryType.Error);
						}

						writeLog("Checking File Hash value........", EventLogEntryType.Information);
						fileHash = getSHA256Hash(fileName);
						if (fileHash.Equals(fileShaHash))
						{
							writeLog("File Hash value verified", EventLogEntryType.Information);
							takeAction = true;
						}
					}
					if (takeAction)
					{
						consoleLog("Installing inDefend Agent...");
						writeLog("Installing inDefend Agent...", EventLogEntryType.Information);
						installationstarttime = DateTime.Now.Ticks;
						check = startProcess(fileName, manualFlag);
						if ( check == false )
						{
							consoleLog("Aborting process, could not install inDefend Agent");
							writeLog("Aborting process, could not install inDefend Agent", EventLogEntryType.Error);
							return;
						}
					}
					else
					{
						consoleLog("Aborting, Agent installer file is CORRUPTED");
						writeLog("Aborting, Agent installer file is CORRUPTED", EventLogEntryType.Error);
						return;
					}
				}
			}

			// Success is judged from the agent's own event log as well as the setup exit code. A
			// new entry containing the marker text searched there counts as failure and triggers a
			// rollback through uninstall, while an unreadable log counts as success.
			if (isAgentInstallationSuccessful(installationstarttime))
			{
                // Browser configuration runs only after a successful install. Its errors are
                // printed and never change the outcome.
                configureFirefox();
				consoleLog("Agent Installation Complete.");
				writeLog("Agent Installation Complete.", EventLogEntryType.Information);
                
            }
            else
			{
				consoleLog("Aborting Process. Could not install Agent.");
				writeLog("Aborting process. Could not install Agent", EventLogEntryType.Error);
				consoleLog("Rolling Back. Uninstalling...");
				writeLog("Rolling Back. Uninstalling...", EventLogEntryType.Error);
				uninstall();
				consoleLog("Uninstallation complete");
				writeLog("Uninstallation complete", EventLogEntryType.Error);
			}
			// Writes five entries holding only a newline, each with its own timestamp prefix, to
			// the log file.
			for (int i = 0; i < 5; i++)
			{
				writeLog(Environment.NewLine, EventLogEntryType.SuccessAudit);
			}
		}

        /// <summary>
		/// Method to enable the tls 1.2 on the current machine
		/// </summary>
		private static void enableTLS12()
		{
			// Makes sure HKLM SCHANNEL\Protocols\TLS 1.2\Client has Enabled set to DWORD 1,
			// creating the protocol and Client keys when needed. Writing under HKLM needs
			// administrator rights, and a failure is only logged, so the install goes on.
			try
			{
				RegistryKey rkeyBaseKey1 = null, rkeyTlsProtocol;
				string tlsClientPath = "SYSTEM\\CurrentControlSet\\Control\\SecurityProviders\\SCHANNEL\\Protocols\\TLS 1.2";

				RegistryKey rkeyTls12Protocol = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2", true);

				// When the TLS 1.2 key is missing, both it and Client are created. Otherwise
				// Client is opened for writing, or created if missing. On every path Enabled ends
				// up written as 1, replacing any existing value.
				if (rkeyTls12Protocol == null)
				{
					rkeyBaseKey1 = Registry.LocalMachine.CreateSubKey(tlsClientPath);
					rkeyTlsProtocol = rkeyBaseKey1.CreateSubKey("Client");
					rkeyTlsProtocol.SetValue("Enabled", 1, RegistryValueKind.DWord);
				}
				else
				{
					rkeyTlsProtocol = Registry.LocalMachine.OpenSubKey(tlsClientPath + "\\Client", true);
					if (rkeyTlsProtocol == null)
					{
						RegistryKey rkeyInDefendSubKey = Registry.LocalMachine.CreateSubKey(tlsClientPath + "\\Client");
						rkeyInDefendSubKey.SetValue("Enabled", 1, RegistryValueKind.DWord);
					}
					else
					{
						rkeyTlsProtocol.SetValue("Enabled", 1, RegistryValueKind.DWord);
					}
				}
			}
			catch (Exception e)
			{


				writeLog("exception in enableTLS12 " + e.ToString() + e.StackTrace.ToString(),
					EventLogEntryType.Error);
			}
		}


		/// <summary>
		/// Inverts the result of errorLogPresentInInBADept. That scan catches its own errors and
		/// returns false, so a missing or unreadable log yields success here.
		/// </summary>
		public static bool isAgentInstallationSuccessful(long installationstarttime)
		{
			try
			{
				if (errorLogPresentInInBADept(installationstarttime) == true)
				{
					return false;
				}
			}
			catch (Exception e)
			{
				//do nothing
			}
			return true;
		}

		/// <summary>
		/// Reads the named event log newest first and stops at the first record created before
		/// installationstarttime. Each newer record is echoed to the console and the log file. The
		/// method returns true as soon as a description contains the marker text, and false at the
		/// start time, at the end of the log, or on any exception.
		/// </summary>
		public static bool errorLogPresentInInBADept(long installationstarttime)
		{
			try
			{
				DateTime now = DateTime.Now;
				long ticks = 20L * 60L * 1000L * (long)TimeSpan.TicksPerMillisecond;
				long pTicks = ticks;
				string logName = "InBADept";
				EventLogQuery eventsQuery = new EventLogQuery(logName, PathType.LogName);
				// ReverseDirection makes ReadEvent return the newest record first. That order is
				// what lets the loop stop at the first record older than the start time.
				eventsQuery.ReverseDirection = true;
				using (EventLogReader logReader = new EventLogReader(eventsQuery))
				{
					EventRecord eventInstance;
					while ((eventInstance = logReader.ReadEvent()) != null)
					{
						using (eventInstance)
						{
							// Records are compared by raw ticks with the value captured before
							// setup started. The first older record ends the scan, because every
							// record after it in this order is older still.
							if (eventInstance.TimeCreated.Value.Ticks < installationstarttime)
							{
								break;
							}
							consoleLog("Agent Installer Log: " + eventInstance.TimeCreated.Value.ToString() + " " + eventInstance.FormatDescription());
							writeLog("Agent Installer Log: " + eventInstance.TimeCreated.Value.ToString() + " " + eventInstance.FormatDescription(), EventLogEntryType.Error);
							// FormatDescription is evaluated again for the test. A null or empty
							// description is skipped rather than searched.
							if (!string.IsNullOrEmpty(eventInstance.FormatDescription()) && eventInstance.FormatDescription().Contains("INSUTIL"))
							{
                                return true;
							}

						}
					}
				}
			}
			catch (Exception e1)
			{
				
			}
			finally
			{

				try
				{
					
				}
				catch (Exception e1)
				{

				}
			}

			return false;
		}

		/// <summary>
		/// Copies two configuration files into the browser's Program Files folder, overwriting
		/// existing copies. The source files are looked up in the current working directory. The
		/// second file is copied only when defaults\pref exists, and a missing source or an access
		/// error throws, is printed, and ends the method without writing to the log file.
		/// </summary>
		public static void configureFirefox()
		{
            try
			{
				consoleLog("Configuring Firefox (If present on this system)");
				writeLog("Configuring Firefox (If present on this system)", EventLogEntryType.Information);
				if ( Directory.Exists(@"C:\Program Files\Mozilla Firefox") )
				{
					File.Copy("lpagnt.cfg", @"C:\Program Files\Mozilla Firefox\lpagnt.cfg",true);
					consoleLog("Configuring Firefox. Step 1 of 2 complete.");
					writeLog("Configuring Firefox. Step 1 of 2 complete.", EventLogEntryType.Information);
					if ( Directory.Exists(@"C:\Program Files\Mozilla Firefox\defaults\pref") )
					{
						File.Copy("custom-settings.js", @"C:\Program Files\Mozilla Firefox\defaults\pref\custom-settings.js", true);
						consoleLog("Configuring Firefox. Step 2 of 2 complete.");
						writeLog("Configuring Firefox. Step 2 of 2 complete.", EventLogEntryType.Information);
					}
				}
				else
				{
					consoleLog("Firefox not detected. Skipping firefox configuration.");
					writeLog("Firefox not detected. Skipping firefox configuration.", EventLogEntryType.Information);
				}
			}
			catch (Exception e)
			{
				consoleLog(e.Message + e.StackTrace);
			}

		}
		
			/// <summary>
			/// Method to compare two versions. Returns 1 if v2 <v1, -1 if v1 < v2, 0 if v1==v2.
			/// </summary>
			/// <param name="version1"></param>
			/// <param name="version2"></param>
			/// <returns></returns>
		public static int compareVersions( string version1, string version2 )
		{
			// Null or empty input on either side returns 2, a value outside the -1, 0 and 1 range
			// that callers must handle separately.
			if (!String.IsNullOrEmpty(version1) && !String.IsNullOrEmpty(version2) )
			{
				List<string> version1Parts = new List<string> ( version1.Split ( versionDelimeter ) );
				List<string> version2Parts = new List<string> ( version2.Split ( versionDelimeter ) );
				if ( version1Parts.Count > version2Parts.Count )
				{
					int diff = version1Parts.Count - version2Parts.Count;
					while ( diff-- > 0 )
					{
						version2Parts.Add ( "0" );
					}
				}
				else if ( version1Parts.Count < version2Parts.Count )
				{
					int diff = version2Parts.Count - version1Parts.Count;
					while ( diff-- > 0 )
					{
						version1Parts.Add ( "0" );
					}
				}
				int len = version1Parts.Count;

				// Parts are compared as integers from left to right, and the first difference
				// decides. For "1.10" against "1.9", 10 > 9 returns 1, where a string comparison
				// would order them the other way. A part that is not an integer makes
				// Convert.ToInt32 throw out of this method.
				for ( int i = 0; i < len; i++ )
				{
					if ( Convert.ToInt32 ( version1Parts[i] ) > Convert.ToInt32 ( version2Parts[i] ) )
					{
						return 1;
					}
					else if ( Convert.ToInt32 ( version2Parts[i] ) > Convert.ToInt32 ( version1Parts[i] ) )
					{
						return -1;
					}
				}
				if (len == version1Parts.Count) 
  					return 0;
				else
					return -1;
			}
			return 2;
		}

		/// <summary>
		/// Maps the third word of the WMI OS name to detectedOSVersion and decides whether the OS
		/// is supported. Server, 11, 10 and 8.1 pass; 8 and unknown names fail. Windows 7 passes
		/// only with Service Pack 1 and the required KB update in place.
		/// </summary>
		public static bool checkWindowsOS()
		{
			consoleLog("Checking for windows OS");
			Thread.Sleep(1000);

			string osVersion = checkWindowsOSVersion();
			consoleLog("Windows Version: " + osVersion);
			writeLog("Windows Version: " + osVersion, EventLogEntryType.Information);

			// The branches test exact strings, so "8.1" can never fall into the "8" branch,
			// whatever order the branches are in.
			if ( "Server".Equals( osVersion ) )
			{
				detectedOSVersion = 0;	
				consoleLog("System is with Windows Server OS");
				writeLog("System is with Windows Server OS", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}			
			else if ( "11".Equals(osVersion) )
			{
				detectedOSVersion = 11;
				consoleLog("System is with windows 11 OS");
				writeLog("System is with windows 11 OS", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
			else if ( "10".Equals(osVersion) )
			{
				detectedOSVersion = 10;
				consoleLog("System is with windows 10 OS");
				writeLog("System is with windows 10 OS", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
			else if ( "8.1".Equals(osVersion) )
			{
				detectedOSVersion = 8.1;
				consoleLog("System is with windows 8.1 OS");
				writeLog("System is with windows 8.1 OS", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
			else if ( "8".Equals(osVersion) )
			{
				// Windows 8.0 is recognised and recorded in detectedOSVersion but rejected.
				detectedOSVersion = 8;
				consoleLog("System is with windows 8.0 OS");
				writeLog("System is with windows 8.0 OS", EventLogEntryType.Information);
				consoleLog("Windows 8.0 is not supported. Please upgrade to Windows 8.1 instead.");
				writeLog("Windows 8.0 is not supported. Please upgrade to Windows 8.1 instead.", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return false;
			}
			else if ( "7".Equals(osVersion) )
			{
				detectedOSVersion = 7;
				// Check for sp 1
				consoleLog("System is with windows 7 OS");
				writeLog("System is with windows 7 OS", EventLogEntryType.Information);
				Thread.Sleep(1000);
				// The service pack text from Environment.OSVersion must contain "Service Pack 1".
				// installKBPatch then checks for the update, installing it if needed, and its
				// result decides support.
				if ( System.Environment.OSVersion.ServicePack.Contains("Service Pack 1") )
				{
					if ( installKBPatch() )
					{
						return true;
					}
					else
					{
						consoleLog("KB installation failed");
						writeLog("KB installation failed", EventLogEntryType.Error);
						return false;
					}
					
				}
				else
				{
					consoleLog("Service Pack 1 is not installed");
					writeLog("Service Pack 1 is not installed", EventLogEntryType.Information);
					writeLog("Please install service pack 1 for Agent installation", EventLogEntryType.Information);
					consoleLog("Please install service pack 1 for Agent installation");
					return false;
				}
			}
			else
			{
				// Any other third word leaves detectedOSVersion at its previous value and fails
				// the check.
				consoleLog("Unknown Windows OS Version");
				writeLog("Unknown Windows OS Version", EventLogEntryType.Error);
				Thread.Sleep(1000);
				return false;
			}
		}

		/// <summary>
		/// Returns the third word of the first Win32_OperatingSystem Name, or an empty string when
		/// WMI returns no object. A name with fewer than three words makes the indexing throw.
		/// </summary>
		public static string checkWindowsOSVersion()
		{
			string selectOSInfo = "Select Name from Win32_OperatingSystem";
		
			char[] delimiter = new char[] { ' ',  '\t', '|'};
			
			ManagementObjectSearcher systemInfo = new ManagementObjectSearcher ( selectOSInfo );
			foreach ( ManagementObject os in systemInfo.Get () )
			{
				string osName = os["Name"] as string;
				consoleLog("Windows Version: " + osName);
				writeLog("Windows Version: " + osName, EventLogEntryType.Information);
				
				// The name is split on spaces, tabs and '|'. "Microsoft Windows 10
				// Pro|C:\Windows|..." gives "Microsoft", "Windows", "10" and returns "10", and
				// "Microsoft Windows Server 2019 Standard|..." returns "Server".
				string[] osWords = osName.Split ( delimiter );
				return osWords[2];
			}
			return "";
		}

		/// <summary>
		/// Method to start process
		/// </summary>
		/// <param name="processName"></param>
		/// <param name="manualflag"></param>
		/// <returns></returns>
		public static bool startProcess( string processName,bool manualFlag )
		{
			// Runs an installer executable directly and waits for it. It reports success only when
			// the process wrote nothing to standard error and exited with code 0. A missing file
			// returns false before any process starts, and an exception while starting or waiting
			// is logged and returns false.
			int exitcode;
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.CreateNoWindow = false;
			// UseShellExecute must be false for RedirectStandardError to work. Standard error is
			// read to the end before WaitForExit, so a child that writes a lot to it cannot block
			// on a full pipe.
			startInfo.UseShellExecute = false;
			// we want to catch standard error hence setting this allows us to do that
			startInfo.RedirectStandardError = true;

			startInfo.WindowStyle = ProcessWindowStyle.Hidden;

			startInfo.FileName = processName;
			if ( !File.Exists(startInfo.FileName) )
			{
				consoleLog("Installer file NOT FOUND: " + startInfo.FileName);
				writeLog("Installer file NOT FOUND: " + startInfo.FileName, EventLogEntryType.Information);
				return false;
			}

			// Manual runs start the installer with no arguments, so it shows its own interface.
			// Otherwise the same fixed quiet-switch string is passed to every installer.
			if ( manualFlag )
			{
				startInfo.Arguments = "";
			}
			else
			{
				startInfo.Arguments = "/verysilent /silent /norestart /quiet /q";
			}

			startInfo.WindowStyle = ProcessWindowStyle.Hidden;

			try
			{
				Process exeProcess = Process.Start(startInfo);
				try
				{
					consoleLog(processName + " process is running... ");
					writeLog(processName + " process is running...", EventLogEntryType.Information);
					string errorString = exeProcess.StandardError.ReadToEnd();

					exeProcess.WaitForExit();
					consoleLog(processName + " process has exited");
					writeLog(processName + " process has exited", EventLogEntryType.Information);
					// Any standard-error text counts as failure, even when the exit code is 0.
					if ( !string.IsNullOrEmpty(errorString) )
					{
						consoleLog(processName + " process has returned an error message: " + errorString);
						writeLog(processName + " process has returned an error message: " + errorString, EventLogEntryType.Error);
						return false;
					}

					exitcode = exeProcess.ExitCode;
					consoleLog(processName + " process has returned the following code: " + exitcode);
					writeLog(processName + " process has returned the following code: " + exitcode, EventLogEntryType.Information);
					// Only exit code 0 counts as success here; unlike startKBProcess, 3010 is
					// treated as failure.
					if ( exitcode == 0 )
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				finally
				{
					// Free resources associated with process.
					if ( exeProcess != null )
						exeProcess.Dispose();
				}
			}
			catch ( Exception ex )
			{
				writeLog("startprocess throws exception for " + processName + " throws exception :- " + ex.StackTrace + ex.Message, EventLogEntryType.Error);
				return false;
			}
		}
		/// <summary>
		/// Method to uninstall the agent completely
		/// </summary>
		public static void uninstall()
		{
			// Runs the agent's uninstaller from its fixed path with silent switches and waits for
			// it. The exit code is only logged, and callers learn the outcome by calling
			// isAgentAlreadyPresent again. A missing uninstaller makes Process.Start throw inside
			// the try, and the error is logged.
			try
			{
				consoleLog("Uninstalling...");
				writeLog("Uninstalling...", EventLogEntryType.Information);
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.CreateNoWindow = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.UseShellExecute = false;

				// The path is fixed under C:\Program Files. An agent whose uninstaller is not at
				// this path is not removed, and install's re-check then stops the run.
				startInfo.FileName = @"C:\Program Files\lpagntsys\uninstall\unins000.exe";
				startInfo.Arguments = "/silent /norestart /quiet /SUPPRESSMSGBOXES";

				startInfo.WindowStyle = ProcessWindowStyle.Hidden;
				startInfo.ErrorDialog = false;

				using ( Process process = Process.Start(startInfo) )
				{
					process.StartInfo.RedirectStandardOutput = true;
					// BeginOutputReadLine starts reading the redirected output asynchronously with
					// no handler attached, so the text is discarded while WaitForExit waits.
					process.BeginOutputReadLine();

					process.WaitForExit();
					int exitcode = process.ExitCode;
					consoleLog("Uninstallation Exit Code: " + exitcode);
					writeLog("Uninstallation Exit Code: " + exitcode, EventLogEntryType.Information);
				}
			}
			catch ( Exception ex )
			{
				consoleLog("Error while uninstalling: " + ex.ToString());
				writeLog("Error while uninstalling: " + ex.ToString(), EventLogEntryType.Information);
			}
		}

		/// <summary>
		/// Method to check if 2013 or higher verison is installed or not
		/// </summary>
		/// <returns></returns>
		public static bool checkVCRedist2013Installed()
		{
			// Searches HKLM SOFTWARE\Microsoft\DevDiv\vc\Servicing for a version subkey that
			// rounds to 12, then reads UpdateVersion from each of that key's subkeys. An error on
			// one version key is logged and the loop moves on. The result is false unless some
			// subkey's value passes the test below.
			RegistryKey regKey = Registry.LocalMachine;
			RegistryKey regSubKey = null;
			try
			{
				regSubKey = regKey.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\", false);
				if ( regSubKey != null && regSubKey.SubKeyCount > 0 )
				{
					string[] versionNames = regSubKey.GetSubKeyNames();
					foreach ( string version in versionNames )
					{
						RegistryKey regVersionSubKey = null;
						RegistryKey regSPSubKey = null;
						try
						{
							if ( !string.IsNullOrEmpty(version) )
							{
								// Subkey names are parsed as invariant-culture numbers and
								// rounded, so "12.0" gives 12. A name that is not a number throws
								// and is handled by the per-key catch.
								if ( Convert.ToInt32(double.Parse(version, CultureInfo.InvariantCulture)) == 12 )
								{
									regVersionSubKey = regSubKey.OpenSubKey(version, false);
									if ( regVersionSubKey != null && regVersionSubKey.SubKeyCount > 0 )
									{
										string[] SPNames = regVersionSubKey.GetSubKeyNames();
										foreach ( string sp in SPNames )
										{
											regSPSubKey = regVersionSubKey.OpenSubKey(sp, false);
											object value = regSPSubKey.GetValue("UpdateVersion");
											regSPSubKey.Close();
											if ( value != null )
											{
												string val = value.ToString();
												String[] parts = (val.Split('.'));
												if ( parts.Length >= 3 )
												{
													// For example, "12.0.21005" splits into 12, 0 and
													// 21005 and passes on its third part. Any value with
													// a nonzero second part, such as "12.1.0", passes as
													// well.
													if ( Convert.ToInt32(parts[1]) > 0 || Convert.ToInt32(parts[2]) >= 21005 )
													{
														return true;
													}
												}
											}
										}
									}
								}
							}
						}
						catch ( Exception e )
						{

							writeLog("checkVCRedist2013orHigherInstalled throws exception " + e, EventLogEntryType.Error);
						}
						finally
						{
							if ( regVersionSubKey != null )
							{
								regVersionSubKey.Close();
							}
							if ( regSPSubKey != null )
							{
								regSPSubKey.Close();
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				consoleLog("error while chekcing required vc++ 2013 ");
				writeLog("error while chekcing required vc++ 2013 " + ex.StackTrace + ex.Message, EventLogEntryType.Error);

			}
			finally
			{

				try
				{
					if ( regKey != null )
					{
						regKey.Close();
					}
				}
				catch ( Exception e )
				{

				}
				try
				{
					if ( regSubKey != null )
					{
						regSubKey.Close();
					}
				}
				catch ( Exception e )
				{

				}
			}

			return false;
		}
		/// <summary>
		/// Method to check vc++ 2015 Update 3 or higher version is already installed or not
		/// </summary>
		/// <returns></returns>
		public static bool checkVCRedist2015Update3orHigherInstalled()
		{
			// Looks through the same servicing key as the 2013 check, but for the 2015 runtime.
			// Any version subkey that rounds above 14 returns true at once, and for 14 the
			// UpdateVersion values of its subkeys decide. Errors on a single key are ignored
			// without logging.
			RegistryKey regKey = Registry.LocalMachine;
			RegistryKey regSubKey = null;
			try
			{
				regSubKey = regKey.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\vc\Servicing\", false);
				if ( regSubKey != null && regSubKey.SubKeyCount > 0 )
				{
					string[] versionNames = regSubKey.GetSubKeyNames();
					foreach ( string version in versionNames )
					{
						RegistryKey regVersionSubKey = null;
						RegistryKey regSPSubKey = null;
						try
						{
							if ( !string.IsNullOrEmpty(version) )
							{
								// Example: "15.0" rounds to 15 and returns true without reading
								// any update value, while "14.0" rounds to 14 and goes on to the
								// UpdateVersion test below.
								if ( Convert.ToInt32(double.Parse(version, CultureInfo.InvariantCulture)) > 14 )
								{
									return true;
								}
								else if ( Convert.ToInt32(double.Parse(version, CultureInfo.InvariantCulture)) == 14 )
								{
									regVersionSubKey = regSubKey.OpenSubKey(version, false);
									if ( regVersionSubKey != null && regVersionSubKey.SubKeyCount > 0 )
									{
										string[] SPNames = regVersionSubKey.GetSubKeyNames();
										foreach ( string sp in SPNames )
										{
                                          

                                            regSPSubKey = regVersionSubKey.OpenSubKey(sp, false);
											object value = regSPSubKey.GetValue("UpdateVersion");
											regSPSubKey.Close();
											if ( value != null )
											{
												string val = value.ToString();
												String[] parts = (val.Split('.'));
												if ( parts.Length >= 3 )
												{
                                                  

                                                    // For example, "14.0.24215" passes because 24215 ≥
                                                    // 24212, and "14.0.23026" fails unless another
                                                    // subkey passes.
                                                    if ( Convert.ToInt32(parts[1]) > 0 || Convert.ToInt32(parts[2]) >= 24212 )
													{
														return true;
													}
												}
											}
										}
									}
								}
							}
						}
						catch ( Exception e )
						{

						}
						finally
						{

							try
							{
								if ( regVersionSubKey != null )
								{
									regVersionSubKey.Close();
								}
								if ( regSPSubKey != null )
								{
									regSPSubKey.Close();
								}
							}
							catch ( Exception e )
							{

							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				consoleLog("error while chekcing required vc++ 2015 or Higher");
				writeLog("error while chekcing required vc++ 2015 or Higher" + ex.StackTrace + ex.Message, EventLogEntryType.Error);

			}
			finally
			{

				try
				{
					if ( regKey != null )
					{
						regKey.Close();
					}
				}
				catch ( Exception e )
				{

				}
				try
				{
					if ( regSubKey != null )
					{
						regSubKey.Close();
					}
				}
				catch ( Exception e )
				{

				}
			}
			return false;
		}

		/// <summary>
		/// Method to check if kb patch is already installed in system
		/// </summary>
		/// <param name="kbId"></param>
		/// <returns></returns>
		public static bool checkUpdateInstalled(string kbId)
		{
			// Lists every Win32_QuickFixEngineering entry and compares its HotFixID with kbId. Any
			// query exception is logged and returns false, so the caller goes on to install the
			// update.
			try
			{

				ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM " + "Win32_QuickFixEngineering");

				ManagementObjectCollection found = mos.Get();

				if ( found.Count != 0 )
				{
					foreach ( ManagementObject mob in found )
					{
						object val = getValueFromManagementObject(mob, "HotFixID");
						// string.Equals(object) is exact and case-sensitive, so "kb100" would not
						// match an entry reading "KB100".
						if ( val != null && kbId.Equals(val) )
						{
							consoleLog("kb patch found ");
							writeLog("kb patch found", EventLogEntryType.Information);
							return true;
						}
					}
				}
				consoleLog("kb patch not found ");
				writeLog("kb patch not found", EventLogEntryType.Warning);
				return false;
			}
			catch ( Exception ex )
			{
				consoleLog("kb patch not found ");
				writeLog("kb patch not found " + ex.StackTrace, EventLogEntryType.Error);
				return false;
			}
		}
		/// <summary>
		/// Method to return the value of field from managementObject provided
		/// </summary>
		/// <param name="queryObj"></param>
		/// <param name="paramName"></param>
		/// <returns></returns>
		public static object getValueFromManagementObject(ManagementObject queryObj, string paramName)
		{
			// Returns the property value, or null when the value is unset. When reading the
			// property throws, for example because the class lacks it, the result is an empty
			// string, so callers comparing with Equals get false in both failure cases.
			try
			{
				object obj = queryObj[paramName];
				if ( obj != null )
				{
					return obj;
				}
				return null;
			}
			catch ( Exception ex )
			{
				return "";
			}
		}

		/// <summary>
		/// Method to check are required vc++ 2013 and  install if not present
		/// </summary>
		/// <returns></returns>
		public static bool checkAndInstallVC2013()
		{
			// Installs the VC++ 2013 runtime when checkVCRedist2013Installed finds none, choosing
			// the architecture by is64BitOS. A local installer in the current working directory is
			// preferred. Standalone runs require it, and other runs download and extract a zip
			// from the property-file URL when it is missing. The file must pass the publisher
			// check or match its SHA-256 value before startProcess runs it.
			bool verifiedByDigitalSignature = false;
			bool takeAction = false;
			string fileHash = "";
			Thread.Sleep(1000);
			consoleLog("Checking whether the VC++ 2013 is already installed or not");
			bool isVCRedist2013OrHigherInstalled = checkVCRedist2013Installed();
			if (!isVCRedist2013OrHigherInstalled)
			{
				Thread.Sleep(1000);
				consoleLog("vc++ 2013 not found in system");
				writeLog("vc++ 2013 not found in system", EventLogEntryType.Information);
				Thread.Sleep(1000);
				if (is64BitOS == true)
				{
					if (stanaloneFlag == true)
					{
						// Standalone runs never download, so a missing local installer ends the
						// stage here.
						if (!File.Exists("vcredist_x64_2013.exe"))
						{
							consoleLog("Aborting, Couldn't find vcredist_x64_2013.exe file");
							writeLog("Aborting, Couldn't find vcredist_x64_2013.exe file", EventLogEntryType.Error);
							return false;
						}
					}
					if (File.Exists("vcredist_x64_2013.exe"))
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("vcredist_x64_2013.exe", "Microsoft Corporation");
						if (verifiedByDigitalSignature)
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("vcredist_x64_2013.exe");
							// The expected value comes from the property file. In standalone runs
							// it is empty and cannot match.
							if (fileHash.Equals(fileHash_vcredist_x64_2013))
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if (takeAction)
						{
							consoleLog("Installing vcredist_x64_2013.exe");
							writeLog("Installing vcredist_x64_2013.exe", EventLogEntryType.Error);
							check = startProcess("vcredist_x64_2013.exe", manualFlag);
							if (check == true)
							{
								consoleLog("vc++ 2013  installed successfully");
								writeLog("vc++ 2013  installed successfully", EventLogEntryType.Information);                                
								return true;
							}
							else
							{
								consoleLog("unable to install vc++ 2013");
								writeLog("unable to install vc++ 2013", EventLogEntryType.Error);
								return false;
							}
						}
						else
						{
							consoleLog("Aborting, vc++ 2013 file is CORRUPTED");
							writeLog("Aborting, vc++ 2013 file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						// The zip is saved in the temp folder under a fixed name, so a second
						// download in the same run would overwrite it.
						string redistDownloadZipFile = tempFolderPath + @"\vcredist_x64_2013.zip";
						consoleLog("Downloading vcredist2013");
						writeLog("Downloading vcredist2013 x64 from url = " + urlForVcRedistx64_2013, EventLogEntryType.Error);
						bool downloaded;
						downloaded = downloadingZipFile(urlForVcRedistx64_2013, redistDownloadZipFile);
						if (!downloaded)
						{
							consoleLog("Aborting, FAILED!! to download vcredist2013 x64");
							writeLog("Aborting, FAILED!! to downlaod vcredist2013 x64", EventLogEntryType.Error);
							return false;
						}
						else
						{
							writeLog("Extracting vcredist2013.zip file", EventLogEntryType.Information);
							string fileName = extractZipFileAndDelete(redistDownloadZipFile);
							if (fileName == null)
							{
								consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
								writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
								return false;
							}
							else
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
								if (verifiedByDigitalSignature)
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash(fileName);
									if (fileHash.Equals(fileHash_vcredist_x64_2013))
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if (takeAction)
								{
									consoleLog("Installing " + fileName);
									writeLog("Installing " + fileName, EventLogEntryType.Information);
									check = startProcess(fileName, manualFlag);
									if (check == true)
									{
										consoleLog("vc++ 2013  installed successfully");
										writeLog("vc++ 2013  installed successfully", EventLogEntryType.Information);
                                        return true;
									}
									else
									{
										consoleLog("unable to install vc++ 2013");
										writeLog("unable to install vc++ 2013", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, vc++ 2013 file is CORRUPTED");
									writeLog("Aborting, vc++ 2013 file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
						}
					}
				}
				else
				{
					// The x86 branch repeats the x64 steps with the x86 file names, URL and hash.
					if ( stanaloneFlag == true )
					{
						if (!File.Exists("vcredist_x86_2013.exe"))
						{
							consoleLog("Aborting, Couldn't find vcredist_x86_2013.exe file");
							writeLog("Aborting, Couldn't find vcredist_x86_2013.exe file", EventLogEntryType.Error);
							return false;
						}
					}
					if (File.Exists("vcredist_x86_2013.exe"))
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("vcredist_x86_2013.exe", "Microsoft Corporation");
						if (verifiedByDigitalSignature)
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("vcredist_x86_2013.exe");
							if (fileHash.Equals(fileHash_vcredist_x86_2013))
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if (takeAction)
						{
							consoleLog("File Hash value checked and verfied");
							writeLog("File Hash value checked and verfied", EventLogEntryType.Information);
							consoleLog("Installing vcredist_x86_2013.exe");
							writeLog("Installing vcredist_x86_2013.exe", EventLogEntryType.Information);
							check = startProcess("vcredist_x86_2013.exe", manualFlag);
							if (check == true)
							{
								consoleLog("vc++ 2013  installed successfully");
								writeLog("vc++ 2013  installed successfully", EventLogEntryType.Information);
								return true;
							}
							else
							{
								consoleLog("unable to install vc++ 2013");
								writeLog("unable to install vc++ 2013", EventLogEntryType.Error);
								return false;
							}
						}
						else
						{
							consoleLog("Aborting, vc++ 2013 file is CORRUPTED");
							writeLog("Aborting, vc++ 2013 file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						string redistDownloadZipFile = tempFolderPath + @"\vcredist_x86_2013.zip";
						consoleLog("Downloading vcredist2013");
						writeLog("Downloading vcredist2013 x86 from url = " + urlForVcRedistx86_2013, EventLogEntryType.Information);
						bool downloaded;
						downloaded = downloadingZipFile(urlForVcRedistx86_2013, redistDownloadZipFile);
						if (!downloaded)
						{
							consoleLog("Aborting, FAILED!! to download vcredist2013 x86");
							writeLog("Aborting, FAILED!! to downlaod vcredist2013 x86", EventLogEntryType.Error);
							return false;
						}
						else
						{
							writeLog("Extracting vcredist2013.zip file", EventLogEntryType.Information);
							string fileName = extractZipFileAndDelete(redistDownloadZipFile);
							if (fileName == null)
							{
								consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
								writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
								return false;
							}
							else
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
								if (verifiedByDigitalSignature)
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash(fileName);
									if (fileHash.Equals(fileHash_vcredist_x86_2013))
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if (takeAction)
								{
									consoleLog("Installing " + fileName);
									writeLog("Installing " + fileName, EventLogEntryType.Error);
									check = startProcess(fileName, manualFlag);
									if (check == true)
									{
										consoleLog("vc++ 2013  installed successfully");
										writeLog("vc++ 2013  installed successfully", EventLogEntryType.Information);
										return true;
									}
									else
									{
										consoleLog("unable to install vc++ 2013");
										writeLog("unable to install vc++ 2013", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, vc++ 2013 file is CORRUPTED");
									writeLog("Aborting, vc++ 2013 file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
						}
					}
				}
			}
			else
			{
				Thread.Sleep(1000);
				consoleLog("vc++ 2013 already installed in system");
				writeLog("vc++ 2013 already installed in system", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
		}
		/// <summary>
		/// Method to log console message
		/// </summary>
		/// <param name="message"></param>
		public static void consoleLog( string message )
		{
			// Prints only while consoleFlag is true; install turns it off for /silent. Each line
			// gets a local-time timestamp prefix. If printing throws, a second WriteLine reports
			// the error without checking the flag.
			try
			{
				if ( consoleFlag == true )
				{
					Console.WriteLine(DateTime.Now.ToString() + " " + message);
				}
			}
			catch ( Exception e )
			{
				Console.WriteLine("exception in consoleLog(), " + e.ToString());
			}
		}

		/// <summary>
		/// Method to check are required vc++ 2015 and are install if not present
		/// </summary>
		/// <returns></returns>
		public static bool checkAndInstallVC2015()
		{
			// Follows the same steps as checkAndInstallVC2013, for the 2015 runtime with its own
			// file names, URLs and hashes. A runtime that
			// checkVCRedist2015Update3orHigherInstalled accepts returns true without installing
			// anything.
			bool verifiedByDigitalSignature = false;
			bool takeAction = false;
			string fileHash = "";
			consoleLog("Checking whether the VC++ 2015 or Higher is already installed");
			bool isVCRedist2015OrHigherInstalled = checkVCRedist2015Update3orHigherInstalled();
			if ( !isVCRedist2015OrHigherInstalled )
			{
				Thread.Sleep(1000);
				consoleLog("vc++ 2015 Update 3 or Higher not found in system");
				writeLog("vc++ 2015 Update 3 or Higher not found in system", EventLogEntryType.Error);
				Thread.Sleep(1000);
				if ( is64BitOS == true )
				{
					if (stanaloneFlag == true)
					{
						if (!File.Exists("vc_redist.x64_2015.exe"))
						{
							consoleLog("Aborting, Couldn't find vc_redist.x64_2015.exe file");
							writeLog("Aborting, Couldn't find vc_redist.x64_2015.exe file", EventLogEntryType.Error);
							return false;
						}
					}
					if ( File.Exists("vc_redist.x64_2015.exe") )
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("vc_redist.x64_2015.exe", "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("vc_redist.x64_2015.exe");
							if ( fileHash.Equals(fileHash_vc_redistx64_2015) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction )
						{
							consoleLog("Installing vc_redist.x64_2015.exe");
							writeLog("Installing vc_redist.x64_2015.exe", EventLogEntryType.Error);
							check = startProcess("vc_redist.x64_2015.exe", manualFlag);
							if ( check == true )
							{
								consoleLog("vc++ 2015 Update 3 installed successfully");
								writeLog("installed vc++ 2015 Update 3 in system",EventLogEntryType.Information);                             
								return true;
							}
							else
							{
								consoleLog("unable to install vc++ 2015");
								writeLog("unable to install vc++ 2015 in system",EventLogEntryType.Error);
								return false;
							}
						}
						else
						{
							consoleLog("Aborting, vc++ 2015 file is CORRUPTED");
							writeLog("Aborting, vc++ 2015 file is CORRUPTED",EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						string redistDownloadZipFile = tempFolderPath + @"\vc_redist.x64_2015.zip";
						consoleLog("Downloading vcredist2015");
						writeLog("Downloading vcredist2015 x64 from url = " + urlForVcRedistx64_2015, EventLogEntryType.Error);
						bool downloaded;
						downloaded = downloadingZipFile(urlForVcRedistx64_2015, redistDownloadZipFile);
						if ( !downloaded )
						{
							consoleLog("Aborting, FAILED!! to download vcredist2015 x64");
							writeLog("Aborting, FAILED!! to downlaod vcredist2015 x64", EventLogEntryType.Error);
							return false;
						}
						else
						{
							writeLog("Extracting vc_redist.x64_2015.zip file", EventLogEntryType.Error);
							string fileName = extractZipFileAndDelete(redistDownloadZipFile);
							if ( fileName == null )
							{
								consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
								writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
								return false;
							}
							else
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
								if ( verifiedByDigitalSignature )
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash(fileName);
									if ( fileHash.Equals(fileHash_vc_redistx64_2015) )
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if ( takeAction )
								{
									consoleLog("Installing " + fileName);
									writeLog("Installing " + fileName, EventLogEntryType.Error);
									check = startProcess(fileName, manualFlag);
									if ( check == true )
									{
										consoleLog("vc++ 2015 Update 3 installed successfully");
										writeLog("installed vc++ 2015 Update 3 in system", EventLogEntryType.Information);
										return true;
									}
									else
									{
										consoleLog("unable to install vc++ 2015");
										writeLog("unable to install vc++ 2015 in system", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, vc++ 2015 file is CORRUPTED");
									writeLog("Aborting, vc++ 2015 file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
						}
					}
				}
				else
				{
					if ( stanaloneFlag == true )
					{
						if (!File.Exists("vc_redist.x86_2015.exe"))
						{
							consoleLog("Aborting, Couldn't find vc_redist.x86_2015.exe file");
							writeLog("Aborting, Couldn't find vc_redist.x86_2015.exe file", EventLogEntryType.Error);
							return false;
						}
					}
					if ( File.Exists("vc_redist.x86_2015.exe") )
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("vc_redist.x86_2015.exe", "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("vc_redist.x86_2015.exe");
							if ( fileHash.Equals(fileHash_vc_redistx86_2015) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction )
						{
							consoleLog("Installing vc_redist.x86_2015.exe");
							writeLog("Installing vc_redist.x86_2015.exe", EventLogEntryType.Error);
							check = startProcess("vc_redist.x86_2015.exe", manualFlag);
							if ( check == true )
							{
								consoleLog("vc++ 2015 Update 3 installed successfully");
								writeLog("installed vc++ 2015 Update 3 in system", EventLogEntryType.Information);
								return true;
							}
							else
							{
								consoleLog("unable to install vc++ 2015");
								writeLog("unable to install vc++ 2015 in system", EventLogEntryType.Error);
								return false;
							}
						}
						else
						{
							consoleLog("Aborting, vc++ 2015 file is CORRUPTED");
							writeLog("Aborting, vc++ 2015 file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						// The x86 download uses a different zip name from the x64 one; both are
						// saved in the temp folder.
						string redistDownloadZipFile = tempFolderPath + @"\vcredist2015.zip";
						consoleLog("Downloading vcredist2015");
						writeLog("Downloading vcredist2015 x86 from url = " + urlForVcRedistx86_2015, EventLogEntryType.Error);
						bool downloaded;
						downloaded = downloadingZipFile(urlForVcRedistx86_2015, redistDownloadZipFile);
						if ( !downloaded )
						{
							consoleLog("Aborting, FAILED!! to download vcredist2015 x86");
							writeLog("Aborting, FAILED!! to downlaod vcredist2015 x86", EventLogEntryType.Error);
							return false;
						}
						else
						{
							writeLog("Extracting vcredist2015.zip file", EventLogEntryType.Error);
							string fileName = extractZipFileAndDelete(redistDownloadZipFile);
							if ( fileName == null )
							{
								consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
								writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
								return false;
							}
							else
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
								if ( verifiedByDigitalSignature )
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash(fileName);
									if ( fileHash.Equals(fileHash_vc_redistx86_2015) )
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if ( takeAction )
								{
									consoleLog("Installing " + fileName);
									writeLog("Installing " + fileName, EventLogEntryType.Error);
									check = startProcess(fileName, manualFlag);
									if ( check == true )
									{
										consoleLog("vc++ 2015 Update 3 installed successfully");
										writeLog("installed vc++ 2015 Update 3 in system", EventLogEntryType.Information);
										return true;
									}
									else
									{
										consoleLog("unable to install vc++ 2015");
										writeLog("unable to install vc++ 2015 in system", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, vc++ 2015 file is CORRUPTED");
									writeLog("Aborting, vc++ 2015 file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
						}
					}
				}
			}
			else
			{
				Thread.Sleep(1000);
				consoleLog("vc++ 2015 Update 3 or Higher already installed in system");
				writeLog("vc++ 2015 Update 3 or Higher already found installed in system", EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
		}

		/// <summary>
		/// Method to check dot net 4.5 is installed on windows 7 machine or not and install, if not found
		/// </summary>
		/// <returns></returns>
		public static bool checkAndInstallDotNetOnWindows7()
		{
			// Reads the .NET 4 Release value under NDP\v4\Full and installs a newer framework when
			// the value is below this mode's threshold. Standalone runs can install only from the
			// local 4.6 file, while other runs use the local 4.5.2 file or download it. A missing
			// key or Release value returns false, which aborts the agent install.
			string fileHash = "";
			bool verifiedByDigitalSignature = false; //false
			bool takeAction = false; //false
			if(stanaloneFlag == true)
			{
				using ( RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\") )
				{
					if ( registryKey != null && registryKey.GetValue("Release") != null )
					{
						// 4.5 or greater version of framework this checks for dot net 4.6 and if not found installs it
						int releaseKey = (int)registryKey.GetValue("Release");
						// Example: a Release of 393295 is below 393297 and leads to installation,
						// while 394802 passes without installing.
						if ( releaseKey >= 393297 )                        //  393297                 
						{
                            consoleLog(".NET Framework 4.6 or Higer version is already installed");
                            writeLog(".NET Framework 4.6 or Higer version is already installed", EventLogEntryType.Error);
							return true;
						}
						else
						{
							//Install .net 4.6
							consoleLog(".NET Framework 4.6 not DETECTED, ");
							if ( File.Exists("dotnetfx46-KB3045557_x86_x64.exe") )
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName("dotnetfx46-KB3045557_x86_x64.exe", "Microsoft Corporation");
								if ( verifiedByDigitalSignature )
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash("dotnetfx46-KB3045557_x86_x64.exe");
									if ( fileHash.Equals(fileHashDotnet46) )
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if ( takeAction == true )
								{
									consoleLog("Installing .net4.6 on Windows 7");
									writeLog("Installing .net4.6 on windows 7", EventLogEntryType.Error);
									check = startProcess("dotnetfx46-KB3045557_x86_x64.exe", manualFlag);
									if ( check == true )
									{
										// Success returns true at once and the run goes on. No
										// restart is performed; the message only tells the user
										// that one is needed.
										consoleLog("OKAY: .net framework installed successfully. SYSTEM RESTART REQUIRED.");
										writeLog("OKAY: .net framework installed successfully in system. SYSTEM RESTART REQUIRED.", EventLogEntryType.Information);
										return true;
									}
									else
									{
										consoleLog("CRITICAL: Unable to install .net 4.6");
										writeLog("CRITICAL: .net4.6 could not be installed in system", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, dotnetfx46-KB3045557_x86_x64.exe file is CORRUPTED");
									writeLog("Aborting, dotnetfx46-KB3045557_x86_x64.exe file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
							else
							{
								consoleLog("Aborting, couldn't find dotnetfx46-KB3045557_x86_x64.exe installer file");
								writeLog("Aborting, couldn't find dotnetfx46-KB3045557_x86_x64.exe installer file", EventLogEntryType.Error);
								return false;
							}
						}
					}
					else
					{
						consoleLog(".NET Framework not detected.");
						// .net is not present unable to make further detection
						return false;
					}
				}
			}
			else
			{
				using ( RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\") )
				{
					if ( registryKey != null && registryKey.GetValue("Release") != null )
					{
						// 4.5 or greater version of framework this checks for dot net 4.5.2 and if not found downloads and installs it programmatically
						int releaseKey = (int)registryKey.GetValue("Release");
						// The non-standalone threshold is lower: 378389 or above passes. A value
						// between 378389 and 393296 is accepted here but would be installed over
						// in standalone mode.
						if ( releaseKey >= 378389 )                        //  378389                 
						{
							consoleLog(".NET Framework 4.5 or Higer version is already installed");
							writeLog(".NET Framework 4.5 or Higer version is already installed", EventLogEntryType.Error);
							return true;
						}
						else
						{
							//Install .net 4.5
							if (File.Exists("dotnetfx452_full_x86_x64.exe"))
							{
								writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
								verifiedByDigitalSignature = validatePublisherName("dotnetfx452_full_x86_x64.exe", "Microsoft Corporation");
								if (verifiedByDigitalSignature)
								{
									writeLog("Digital Signature verified", EventLogEntryType.Information);
									takeAction = true;
								}
								else
								{
									writeLog("Checking File Hash value........", EventLogEntryType.Information);
									fileHash = getSHA256Hash("dotnetfx452_full_x86_x64.exe");
									if (fileHash.Equals(fileHashDotnet45))
									{
										writeLog("File Hash value verified", EventLogEntryType.Information);
										takeAction = true;
									}
								}
								if (takeAction)
								{
									consoleLog("Installing .net4.5 in the windows 7 system");
									writeLog("Installing .net4.5 in the windows 7 system", EventLogEntryType.Error);
									check = startProcess("dotnetfx452_full_x86_x64.exe", manualFlag);
									if (check == true)
									{
										consoleLog("OKAY: .net framework installed successfully. SYSTEM RESTART REQUIRED.");
										writeLog("OKAY: .net framework installed successfully in system. SYSTEM RESTART REQUIRED.", EventLogEntryType.Information);
                                        
                                        return true;
									}
									else
									{
										consoleLog("CRITICAL: Unable to install .net 4.5");
										writeLog("CRITICAL: .net4.5 could not be installed in system", EventLogEntryType.Error);
										return false;
									}
								}
								else
								{
									consoleLog("Aborting, dotnetfx452_full_x86_x64.exe file is CORRUPTED");
									writeLog("Aborting, dotnetfx452_full_x86_x64.exe file is CORRUPTED", EventLogEntryType.Error);
									return false;
								}
							}
							else
							{
								// The download lands in the temp folder and is extracted there.
								// The extracted .exe path, not the local file name, is then
								// verified and run.
								string redistDownloadZipFile = tempFolderPath + @"\dotnetfx452_full_x86_x64.zip";
								consoleLog("Downloading dotNetFrameWork4.5 ");
								writeLog("Downloading dotNetFrameWork4.5 from url = " + urlForDotNet45, EventLogEntryType.Information);
								bool downloaded;
								downloaded = downloadingZipFile(urlForDotNet45, redistDownloadZipFile);
								if ( downloaded )
								{
									writeLog("DotNetFrameWork4.5 Downloaded Successfully", EventLogEntryType.Information);
									writeLog("Extracting dotnetfx452_full_x86_x64.zip file", EventLogEntryType.Error);
									string fileName = extractZipFileAndDelete(redistDownloadZipFile);
									if ( fileName == null )
									{
										consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
										writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
										return false;
									}
									else
									{
										writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
										verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
										if ( verifiedByDigitalSignature )
										{
											writeLog("Digital Signature verified", EventLogEntryType.Information);
											takeAction = true;
										}
										else
										{
											writeLog("Checking File Hash value........", EventLogEntryType.Information);
											fileHash = getSHA256Hash(fileName);
											if ( fileHash.Equals(fileHashDotnet45) )
											{
												writeLog("File Hash value verified", EventLogEntryType.Information);
												takeAction = true;
											}
										}
										if ( takeAction )
										{
											writeLog("Installing .net4.5 in the windows 7 system", EventLogEntryType.Error);
											check = startProcess(fileName, manualFlag);
											if ( check == true )
											{
												consoleLog("OKAY: .net framework installed successfully. SYSTEM RESTART REQUIRED.");
												writeLog("OKAY: .net framework installed successfully in system. SYSTEM RESTART REQUIRED.", EventLogEntryType.Information);
												return true;
											}
											else
											{
												consoleLog("CRITICAL: Unable to install .net 4.5");
												writeLog("CRITICAL: .net4.5 could not be installed in system", EventLogEntryType.Error);
												return false;
											}
										}
										else
										{
											consoleLog("Aborting, dotnetfx452_full_x86_x64.exe file is CORRUPTED");
											writeLog("Aborting, dotnetfx452_full_x86_x64.exe file is CORRUPTED", EventLogEntryType.Error);
											return false;
										}
									}
								}
								else
								{
									consoleLog("Aborting, FAILED!! to download dotNetFrameWork4.5");
									writeLog("Aborting, FAILED!! to downlaod dotNetFrameWork4.5", EventLogEntryType.Error);
									return false;
								}
							}
						}
					}
					else
					{
						consoleLog(".NET Framework not detected.");
						// .net is not present unable to make further detection
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Method to install KB3033929 patch before agent installation if OS is windows 7
		/// </summary>
		/// <returns></returns>
		public static bool installKBPatch()
		{
			// Makes sure the required update is installed on Windows 7, returning true when WMI
			// already lists it. Otherwise it uses a local .msu from the working directory, or
			// downloads and extracts one, verifies it, and stores the wusa command line in the
			// shared arg field. If wusa fails, the package is expanded into the working directory
			// and installed from its .cab with pkgmgr.
			bool verifiedByDigitalSignature = false;
			string fileHash = "";
			string downloadedKBFile = null;
			bool takeAction = false;
			consoleLog("Checking for KB 3033929 as it is required with this OS");
			writeLog("Checking for KB 3033929 as it is required with this OS", EventLogEntryType.Error);
			bool kbUpdateInstalled = checkUpdateInstalled("KB3033929");
			if ( kbUpdateInstalled == true )
			{
				consoleLog("KB3033929 Detected in system");
				writeLog("KB3033929 Detected in system",EventLogEntryType.Information);
				Thread.Sleep(1000);
				return true;
			}
			else
			{
				if ( is64BitOS == true )
				{
					if ( stanaloneFlag == true )
					{
						if (!File.Exists("Windows6.1-KB3033929-x64.msu"))
						{
							consoleLog("Aborting, Couldn't find Windows6.1-KB3033929-x64.msu file");
							writeLog("Aborting, Couldn't find Windows6.1-KB3033929-x64.msu file", EventLogEntryType.Error);
							return false;
						}
					}
					if ( File.Exists("Windows6.1-KB3033929-x64.msu") )
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("Windows6.1-KB3033929-x64.msu", "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("Windows6.1-KB3033929-x64.msu");
							if ( fileHash.Equals(fileHash_KB3033929_x64) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction == true )
						{
							// Local files are passed by bare name, so wusa resolves them against
							// the working directory. downloadedKBFile stays null on this path.
							arg = "Windows6.1-KB3033929-x64.msu /quiet /norestart";
						}
						else
						{
							consoleLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED");
							writeLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						string redistDownloadZipFile = tempFolderPath + @"\KB3033929.zip";
						consoleLog("Downloading KB3033929");
						writeLog("Downloading KB3033929 x64 from url = " + urlForKB3033929_x64, EventLogEntryType.Information);
						bool downloaded;
						downloaded = downloadingZipFile(urlForKB3033929_x64, redistDownloadZipFile);
						if ( !downloaded )
						{
							consoleLog("Aborting, FAILED!! to download KB3033929 x64");
							writeLog("Aborting, FAILED!! to downlaod KB3033929 x64", EventLogEntryType.Error);
							return false;
						}
						writeLog("Extracting KB3033929.zip file", EventLogEntryType.Error);
						string fileName = extractZipFileAndDelete(redistDownloadZipFile);
						if ( fileName == null )
						{
							consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
							writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
							return false;
						}
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash(fileName);
							if ( fileHash.Equals(fileHash_KB3033929_x64) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction )
						{
							// The downloaded path is quoted in arg, since temp folder paths can
							// contain spaces. It is also kept in downloadedKBFile so the expand
							// fallback works on the same file.
							downloadedKBFile = fileName;
							arg = "\"" + fileName + "\" /quiet /norestart";
						}
						else
						{
							consoleLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED");
							writeLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
				}
				else
				{
					if ( stanaloneFlag == true )
					{
						if (!File.Exists("Windows6.1-KB3033929-x86.msu"))
						{
							consoleLog("Aborting, Couldn't find Windows6.1-KB3033929-x86.msu file");
							writeLog("Aborting, Couldn't find Windows6.1-KB3033929-x86.msu file", EventLogEntryType.Error);
							return false;
						}
					}
					if ( File.Exists("Windows6.1-KB3033929-x86.msu") )
					{
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName("Windows6.1-KB3033929-x86.msu", "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash("Windows6.1-KB3033929-x86.msu");
							if ( fileHash.Equals(fileHash_KB3033929_x86) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction )
						{
							arg = "Windows6.1-KB3033929-x86.msu /quiet /norestart";
						}
						else
						{
							consoleLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED");
							writeLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
					else
					{
						string redistDownloadZipFile = tempFolderPath + @"\KB3033929.zip";
						consoleLog("Downloading KB3033929");
						writeLog("Downloading KB3033929 x86 from url = " + urlForKB3033929_x86, EventLogEntryType.Information);
						bool downloaded;
						downloaded = downloadingZipFile(urlForKB3033929_x86, redistDownloadZipFile);
						if ( !downloaded )
						{
							consoleLog("Aborting, FAILED!! to download KB3033929 x86");
							writeLog("Aborting, FAILED!! to downlaod KB3033929 x86", EventLogEntryType.Error);
							return false;
						}
						writeLog("Extracting KB3033929.zip file", EventLogEntryType.Error);
						string fileName = extractZipFileAndDelete(redistDownloadZipFile);
						if ( fileName == null )
						{
							consoleLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile);
							writeLog("Aborting, FAILED!! to extract zip file, " + redistDownloadZipFile, EventLogEntryType.Error);
							return false;
						}
						writeLog("Checking Digital Signature value........", EventLogEntryType.Information);
						verifiedByDigitalSignature = validatePublisherName(fileName, "Microsoft Corporation");
						if ( verifiedByDigitalSignature )
						{
							writeLog("Digital Signature verified", EventLogEntryType.Information);
							takeAction = true;
						}
						else
						{
							writeLog("Checking File Hash value........", EventLogEntryType.Information);
							fileHash = getSHA256Hash(fileName);
							if ( fileHash.Equals(fileHash_KB3033929_x86) )
							{
								writeLog("File Hash value verified", EventLogEntryType.Information);
								takeAction = true;
							}
						}
						if ( takeAction )
						{
							downloadedKBFile = fileName;
							arg = "\"" + fileName + "\" /quiet /norestart";
						}
						else
						{
							consoleLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED");
							writeLog("Aborting, Windows6.1-KB3033929-x64.msu file is CORRUPTED", EventLogEntryType.Error);
							return false;
						}
					}
				}
				consoleLog("Installing KB3033929 in system");
				writeLog("Installing KB3033929 in system", EventLogEntryType.Information);
				Thread.Sleep(1000);
				// arg must already be set by one of the branches above. startKBProcess accepts
				// exit codes 0 and 3010 as success.
				if ( startKBProcess("WUSA", arg) )
				{
					return true;
				}
				else
				{

					if (is64BitOS == true)
					{
						// expand -F:* extracts every file from the .msu into ".", the current
						// working directory. The .cab name given to pkgmgr next must therefore
						// match a file inside the package.
						arg = " -F:* \"" + (downloadedKBFile ?? "Windows6.1-KB3033929-x64.msu") + "\" .";
					}
					else
					{
						arg = " -F:* \"" + (downloadedKBFile ?? "Windows6.1-KB3033929-x86.msu") + "\" .";
					}

					if ( startKBProcess("expand", arg) )
					{
						Thread.Sleep(1000);
						if ( is64BitOS == true )
						{
							// pkgmgr receives the .cab by bare name, resolved against the same
							// working directory that expand wrote to.
							arg = @" /ip /quiet /norestart /m:Windows6.1-KB3033929-x64.cab";
						}
						else
						{
							arg = @" /ip /quiet /norestart /m:Windows6.1-KB3033929-x86.cab";
						}
						if ( startKBProcess("pkgmgr.exe", arg) == true )
						{
							return true;
						}
						else return false;
					}
					else
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Method to return the antivirus list installed on system
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static List<string> getAntivirusList(string type)
		{
			// Queries root\SecurityCenter2 on the local machine by name and returns the requested
			// property of each AntivirusProduct object. If the query throws, the error is logged
			// and whatever was collected so far is returned, possibly an empty list. The caller
			// then sees no antivirus rather than an error.
			string machinename = Environment.MachineName;
			List<string> list = new List<string>();
			try
			{
				string scope = @"\\" + machinename + @"\root\SecurityCenter2";
				string query = "SELECT * FROM AntivirusProduct";
				ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(scope, query);
				ManagementObjectCollection objCollection = objSearcher.Get();
				foreach ( ManagementObject mgtObject in objCollection )
				{
					// Objects whose requested property is null are skipped, so the list can hold
					// fewer names than there are products.
					if ( mgtObject[type] != null )
					{
						list.Add(mgtObject[type].ToString());
					}
				}
			}
			catch ( Exception ex )
			{
				writeLog("error while checking antiviruses installed " + ex.StackTrace + ex.Message, EventLogEntryType.Error);

			}
			return list;
		}
		/// <summary>
		/// To write logs in log file
		/// </summary>
		/// <param name="message"></param>
		/// <param name="logEntryType"></param>
		private static void writeLog(string message, EventLogEntryType logEntryType)
		{
			// Appends a timestamped line to logFilePath, then checks the file size. When the size
			// reaches 1,048,576 bytes, the file is deleted and started again with a notice line
			// followed by the same message. File errors are not caught and reach the caller.
			System.IO.File.AppendAllText(logFilePath, System.DateTime.Now.ToString() + " -> " + message + "\n");
			System.IO.FileInfo info = new System.IO.FileInfo(logFilePath);
			long bytes = info.Length;
			if(bytes >= (1024 * 1024))
			{ 
				File.Delete(logFilePath);
				System.IO.File.AppendAllText(logFilePath, System.DateTime.Now.ToString() + " -> " + "old file size limit of 10mb exceeded so deleting that file and creating new file" + "\n");
				System.IO.File.AppendAllText(logFilePath, System.DateTime.Now.ToString() + " -> " + message + "\n");
			}
		}

		/// <summary>
		/// Creates the event-log writer on the first call and caches it in mainLogger. On that call
		/// the source is recreated, the log is capped in size, and entries older than
		/// totalLogRetentionDays may be overwritten. Creating a source needs administrator rights;
		/// any failure is swallowed, leaving mainLogger null, so the method then returns null.
		/// </summary>
		private static EventLog getLogger()
		{
			// usually the source, displayed name of log, is same as log name
			// Event log source name could be of any length limited to memory

			if ( logName.Length > 12 )
			{
				throw new Exception("LogName cannot be more than 8 characters. It looses uniqueness");
			}

			bool result = true;
			result = true;
			if ( mainLogger == null )
			{
				try
				{
					// if customer source name already exists then remove it and create a new
					if ( EventLog.SourceExists(sourceName) )
					{
						// An existing source is deleted before it is created again, so the source
						// is registered anew for logName on the first call in each run.
						EventLog.DeleteEventSource(sourceName, ".");

					}
					EventLog.CreateEventSource(sourceName, logName);
					EventLog newLogger = new EventLog(logName, ".", sourceName);

					//maximum size allowed for logs is 64kB * n where n is a positive integer
					long maxsize = long.Parse(maxiMumLogFileSizeinKB.ToString()) / 64L * 64L;
					// Integer division rounds the size down to a multiple of 64. 102400 is already
					// 1600 × 64, so the cap stays 102400 KB.
					newLogger.MaximumKilobytes = maxsize;
					// above statement sets max size and below statement states overwrite the older entries after 30 days

					newLogger.ModifyOverflowPolicy(OverflowAction.OverwriteOlder, totalLogRetentionDays);
					mainLogger = newLogger;
				} // eo try block
				catch ( Exception exc )
				{
				}
			}
			return mainLogger;
		}
		/// <summary>
		/// Asks the licensing API whether the Windows copy identified by the fixed GUID is genuine.
		/// genuineState starts at the last enum value, so only a call that succeeds and writes the
		/// zero state yields true. A nonzero result code is printed, and a missing DLL or entry
		/// point throws, is logged, and also yields false.
		/// </summary>
		public static bool IsGenuineWindows()
		{
			bool genuine = false;
			Guid slid = new Guid("55c92734-d682-4d71-983e-d6ec3f16059f");
			Guid windowsProductID = slid;

			try
			{
				SL_GENUINE_STATE genuineState = SL_GENUINE_STATE.SL_GEN_STATE_LAST;
				uint result = SLIsGenuineLocal(ref windowsProductID, ref genuineState, IntPtr.Zero);
				if ( result == 0 )
				{
					genuine = genuineState == SL_GENUINE_STATE.SL_GEN_STATE_IS_GENUINE;
				}
				else
				{
					consoleLog(result.ToString());
				}
			}
			catch ( Exception exc )
			{
				consoleLog("Error while making genuine windows check " + exc.Message);
				writeLog("Error while making genuine windows check " + exc.StackTrace + exc.Message, EventLogEntryType.Error);
			}
			return genuine;
		}

		/// <summary>
		/// Method to check if Xerox Printer driver is present in the system
		/// </summary>
		/// <returns></returns>
		public static bool isPrinterDriverInstalled()
		{
			// Looks for two exact printer driver names under the x86 and x64 print environments in
			// HKLM, walking the driver subkeys of each version subkey. The first match returns
			// true. Errors on individual keys are logged and skipped, and opened keys are closed
			// in the finally blocks.
			RegistryKey rLocalMachine = Microsoft.Win32.Registry.LocalMachine;
			RegistryKey rkeySub32bit = null;
			RegistryKey rkeySub64bit = null;
			try
			{
				rkeySub32bit = rLocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Environments\\Windows NT x86\\Drivers\\", false);
				if ( rkeySub32bit != null && rkeySub32bit.SubKeyCount > 0 )
				{
					String[] agentInstallFolders = rkeySub32bit.GetSubKeyNames();

					foreach ( string path in agentInstallFolders )
					{
						RegistryKey rPath = null;

						try
						{
							if ( !string.IsNullOrEmpty(path) )
							{
								rPath = rkeySub32bit.OpenSubKey(path, false);
								if ( rPath != null && rPath.SubKeyCount > 0 )
								{
									String[] currentPrinters = rPath.GetSubKeyNames();
									foreach ( string printerName in currentPrinters )
									{
										// The names are compared exactly, including case.
										if ( printerName.Equals("Xerox Phaser 6120 PS") || printerName.Equals("Xerox Phaser 6120 Class Driver") )
										{
											return true;
										}
									}
								}
							}
						}
						catch ( Exception ex )
						{
							writeLog("error while chekcing required printer driver " + ex.StackTrace + ex.Message, EventLogEntryType.Error);

						}
						finally
						{

							try
							{
								if ( rPath != null )
								{
									rPath.Close();
								}
							}
							catch ( Exception e )
							{

							}
						}
					}
				}
				// The x64 environment is searched after the x86 one whenever the x86 search found
				// no match.
				rkeySub64bit = rLocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Print\\Environments\\Windows x64\\Drivers\\", false);
				if ( rkeySub64bit != null && rkeySub64bit.SubKeyCount > 0 )
				{
					String[] agentInstallFolders = rkeySub64bit.GetSubKeyNames();

					foreach ( string path in agentInstallFolders )
					{
						RegistryKey rPath = null;

						try
						{
							if ( !string.IsNullOrEmpty(path) )
							{
								rPath = rkeySub64bit.OpenSubKey(path, false);
								if ( rPath != null && rPath.SubKeyCount > 0 )
								{
									String[] currentPrinters = rPath.GetSubKeyNames();
									foreach ( string printerName in currentPrinters )
									{
										if ( printerName.Equals("Xerox Phaser 6120 PS") || printerName.Equals("Xerox Phaser 6120 Class Driver") )
										{
											return true;
										}
									}
								}
							}
						}
						catch ( Exception ex )
						{
							writeLog("error while chekcing required printer driver " + ex.StackTrace + ex.Message, EventLogEntryType.Error);

						}
						finally
						{

							try
							{
								if ( rPath != null )
								{
									rPath.Close();
								}
							}
							catch ( Exception e )
							{

							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				writeLog("error while chekcing required printer driver " + ex.StackTrace + ex.Message, EventLogEntryType.Error);

			}
			finally
			{

				try
				{
					if ( rkeySub32bit != null )
					{
						rkeySub32bit.Close();
					}
				}
				catch ( Exception e )
				{

				}
				try
				{
					if ( rkeySub64bit != null )
					{
						rkeySub64bit.Close();
					}
				}
				catch ( Exception e )
				{

				}
				try
				{
					if ( rLocalMachine != null )
					{
						rLocalMachine.Close();
					}
				}
				catch ( Exception e )
				{

				}
			}
			return false;
		}

		/// <summary>
		/// Method to install patch
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="argument"></param>
		/// <returns></returns>
		public static bool startKBProcess(string filename,string argument)
		{
			// Starts the given tool with the argument string, waits for it, and logs exit time,
			// exit code and any output. It returns true for exit code 0 or 3010. Process.Start is
			// outside any try here, so a tool that cannot be started throws to the caller; on the
			// installKBPatch path that is the try around checkWindowsOS in
			// proceedWithAgentInstaller.
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.CreateNoWindow = false;
			startInfo.RedirectStandardError = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.UseShellExecute = false;
			startInfo.FileName = filename;
			startInfo.Arguments = argument;
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			using (Process exeProcess = Process.Start(startInfo))
			{
				writeLog("Waiting for KB Patch Installation Process to Exit.", EventLogEntryType.Information);
				exeProcess.WaitForExit();
				writeLog("KBPatch installation Exited.", EventLogEntryType.Information);
				try
				{
					writeLog("KBPatch installation Exit Time: " + exeProcess.ExitTime, EventLogEntryType.Information);
					writeLog("KBPatch installation Result Code: " + exeProcess.ExitCode, EventLogEntryType.Information);
					string strOutput = exeProcess.StandardOutput.ReadToEnd();
					if (!string.IsNullOrEmpty(strOutput))
					{
						writeLog("KBPatch Output message: " + strOutput, EventLogEntryType.Error);
					}
					string strError = exeProcess.StandardError.ReadToEnd();
					if (!string.IsNullOrEmpty(strError))
					{
						writeLog("KBPatch error message: " + strError, EventLogEntryType.Error);
					}
				}
				catch (Exception ex)
				{
					writeLog("KBPatch output and error log exception: " + ex.Message + ex.StackTrace, EventLogEntryType.Error);
				}
				int iExitResult = exeProcess.ExitCode;
				// 3010 is accepted alongside 0, unlike in startProcess.
				if (iExitResult == 0 || iExitResult == 3010)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Method to check if agent is already installed or not
		/// </summary>
		/// <returns></returns>
		public static bool isAgentAlreadyPresent()
		{
			// Reports an existing agent when any of three HKLM keys exists: the agent's own
			// software key, or its uninstall entry with or without the _is1 suffix. Registry
			// errors are swallowed and read as no agent present.
			RegistryKey rLocalMachine = Microsoft.Win32.Registry.LocalMachine;
			RegistryKey rkeyMeldaRoBased = null;
			RegistryKey rkeyStandAlone_DR_Based = null;
			RegistryKey rkeyStandAlone_Not_DR_Based = null;
			try
			{
				rkeyMeldaRoBased = rLocalMachine.OpenSubKey(@"SOFTWARE\meldaro\lpagnt", false);
				rkeyStandAlone_DR_Based = rLocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{20005C79-9AC8-4B63-8871-BE0EACF73483}_is1", false);
				rkeyStandAlone_Not_DR_Based = rLocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{20005C79-9AC8-4B63-8871-BE0EACF73483}", false);

				if (rkeyMeldaRoBased != null || rkeyStandAlone_DR_Based != null || rkeyStandAlone_Not_DR_Based != null)
				{
					return true;
				}
			}
			catch ( Exception e )
			{

			}
			finally
			{

				try
				{
					if ( rkeyMeldaRoBased != null )
					{
						rkeyMeldaRoBased.Close();
					}
					if ( rkeyStandAlone_DR_Based != null )
					{
						rkeyStandAlone_DR_Based.Close();
					}
					if ( rkeyStandAlone_Not_DR_Based != null )
					{
						rkeyStandAlone_Not_DR_Based.Close();
					}
					if ( rLocalMachine != null )
					{
						rLocalMachine.Close();
					}
				}
				catch ( Exception e )
				{

				}
			}
			return false;
		}

		/// <summary>
		/// Method to downlaod zip files from url vai webclient
		/// </summary>
		/// <param name="url"></param>
		/// <param name="downloadFileName"></param>
		/// <returns></returns>
		public static bool downloadingZipFile(string url,string downloadFileName)
		{
			// Downloads url to downloadFileName with WebClient, replacing any existing file. Any
			// exception, including one for an empty or invalid url, is logged and returns false.
			WebClient client = new WebClient();
			try
			{
				ServicePointManager.Expect100Continue = true;
				// The assignment replaces the process-wide setting rather than adding to it. Every
				// later request in this process uses only TLS 1.0, 1.1 or 1.2.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				client.DownloadFile(url, downloadFileName);
				return true;
			}
			catch ( Exception e )
			{
				consoleLog("Exception while downloading zip file, " + e.Message.ToString());
				writeLog("Exception while downloading zip file" + e.Message.ToString(), EventLogEntryType.Error);
				return false;
			}
		}

		/// <summary>
		/// Method to extract the downloaded zip file
		/// </summary>
		/// <param name="zipToUnpack"></param>
		/// <returns></returns>
		public static string extractZipFileAndDelete(string zipToUnpack)
		{
			// Extracts every entry of the archive into the temp folder and returns the path of the
			// last entry whose name contains .exe or .msu. An archive with no such entry returns
			// an empty string, and a read or extract failure returns null. The archive file is
			// left in place.
			try
			{
				string extractedFileName = "";
				using ( ZipFile zip1 = ZipFile.Read(zipToUnpack) )
				{
					foreach ( ZipEntry e in zip1 )
					{
						// OverwriteSilently replaces files from an earlier extraction, for example
						// when two archives contain the same file name.
						e.Extract(tempFolderPath, ExtractExistingFileAction.OverwriteSilently);
						if ( e.FileName.Contains(".exe") || e.FileName.Contains(".msu") )
						{
							// Entry names may include folder parts, which Path.Combine keeps, so
							// the returned path points to where Extract placed the file.
							extractedFileName = Path.Combine(tempFolderPath, e.FileName);
							writeLog("extractedFileName : " + extractedFileName,EventLogEntryType.Information);
						}
					}
				}
				return extractedFileName;
			}
			catch ( Exception e )
			{
				consoleLog("Exception while extracting zip file, " + e.Message.ToString());
				writeLog("Exception while extracting zip file" + e.Message.ToString(), EventLogEntryType.Error);
				return null;
			}
		}

		/// <summary>
		/// Method check availble RAM
		/// </summary>
		/// <returns></returns>
		public static double checkAvailableRAM()
		{
			// Reads TotalPhysicalMemory from the first Win32_ComputerSystem object only. -1 is
			// returned only when WMI yields no object, and query errors throw to the caller.
			ManagementObjectSearcher Search = new ManagementObjectSearcher("Select * From Win32_ComputerSystem");
			double availableRAM = 0;
			foreach ( ManagementObject Process in Search.Get() )
			{
				// Dividing by 1,073,741,824 (2^30) gives binary gigabytes; 17,179,869,184 bytes
				// gives 16.0.
				availableRAM = (Convert.ToDouble(Process["TotalPhysicalMemory"])) / 1073741824.0000;
				writeLog("Available RAM : " + availableRAM + " GB",EventLogEntryType.Information);
				return availableRAM;
			}
			return -1;
		}
		/// <summary>
		/// Method to check Available  HDD free space
		/// </summary>
		/// <param name="driveName"></param>
		/// <returns></returns>
		public static double checkTotalHDDSize(string driveName)
		{
			// Returns free space on the named drive, or -1 when no ready drive has exactly that
			// name. The name must match DriveInfo.Name including its trailing backslash, as in
			// "C:\".
			double freeSpace = 0;
			foreach ( DriveInfo d in DriveInfo.GetDrives() )
			{
				if ( d.IsReady == true && d.Name == driveName)
				{
					// TotalFreeSpace is a long and the divisor is an int, so the division
					// truncates before the result becomes a double. For example, 53,687,091,199
					// bytes gives 49, not 49.99.
					freeSpace = d.TotalFreeSpace / (1024 * 1024 * 1024);
					writeLog("C: Drive Free Space : " + freeSpace + " GB",EventLogEntryType.Information);
					return freeSpace;
				}
			}
			return -1;
		}

		/// <summary>
		/// Method to return SHA256 hash of required file
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static string getSHA256Hash(string filePath)
		{
			// Hashes the file contents with SHA-256. A missing or locked file makes File.OpenRead
			// throw to the caller.
			SHA256 sha256 = SHA256.Create();
			byte[] sha256hash;
			using ( FileStream stream = File.OpenRead(filePath) )
			{
				sha256hash = sha256.ComputeHash(stream);
			}
			StringBuilder sb = new StringBuilder();
			for ( int i = 0; i < sha256hash.Length; i++ )
			{
				// Each of the 32 hash bytes becomes two uppercase hex digits, so the result is
				// always 64 characters long; a byte 0x0A becomes "0A".
				sb.Append(sha256hash[i].ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Method to verify the publisher name of the file signature
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="signatureName"></param>
		/// <returns></returns>
		public static bool validatePublisherName(string filePath, string signatureName)
		{
			// Accepts a file only when three checks pass in order. WinVerifyTrust must confirm the
			// signature matches the content, the signer certificate must chain to a trusted root
			// for code signing, and the subject CN must contain signatureName, ignoring case. Any
			// exception, such as CreateFromSignedFile throwing for an unsigned file, is logged and
			// returns false.
			string issuerName = "";
			try
			{
				// CreateFromSignedFile reads the signer certificate from the embedded signature
				// but does not check that the signature matches the file. verifyFileSignature does
				// that next.
				X509Certificate cert = X509Certificate.CreateFromSignedFile(filePath);
				if ( !verifyFileSignature(filePath) )
				{
					writeLog("Digital Signature doesn't match the file content", EventLogEntryType.Error);
					return false;
				}
				X509Certificate2 signerCert = new X509Certificate2(cert);
				X509Chain chain = new X509Chain();
				chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
				chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot;
				// signed binaries stay valid after the signing certificate expires; revocation may be unreachable offline
				chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid
					| X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown
					| X509VerificationFlags.IgnoreEndRevocationUnknown
					| X509VerificationFlags.IgnoreRootRevocationUnknown;
				// code signing usage
				chain.ChainPolicy.ApplicationPolicy.Add(new Oid("1.3.6.1.5.5.7.3.3"));
				// A chain that ends in an untrusted root, lacks the code-signing usage, or is
				// known to be revoked fails here.
				if ( !chain.Build(signerCert) )
				{
					writeLog("Digital Signature certificate chain couldn't be verified", EventLogEntryType.Error);
					return false;
				}
				string subName = cert.Subject;
				// The CN value is cut out of the subject text. "CN=Microsoft Corporation,
				// O=Microsoft Corporation" becomes "Microsoft Corporation" by skipping past "CN"
				// and "=", then keeping the text up to the first comma. A quoted value is kept up
				// to its closing quote, so a comma inside the quotes stays part of the name.
				var stringToSearch = subName.Substring(subName.IndexOf("CN") + 2);
				stringToSearch = stringToSearch.Substring(stringToSearch.IndexOf("=") + 1).Trim();
				if ( stringToSearch.StartsWith("\""))
				{
					stringToSearch = stringToSearch.Substring(1);
					issuerName = stringToSearch.Substring(0, stringToSearch.IndexOf("\""));
				}
				else
				{
					issuerName = stringToSearch.Substring(0, stringToSearch.IndexOf(',')).Trim();
				}
				// signatureName only has to appear somewhere inside the CN, so "Microsoft
				// Corporation" also matches a longer CN that contains it.
				if (!string.IsNullOrEmpty(issuerName) && issuerName.ToLower().Contains(signatureName.ToLower()) )
				{
					return true;
				}
				writeLog("Digital Signature Publisher name couldn't match",EventLogEntryType.Error);
				return false;
			}
			catch (Exception ee)
			{
				writeLog("Exception in getPublisherName(), " + ee.ToString(), EventLogEntryType.Error);
				return false;
			}
		}

		/// <summary>
		/// Method to verify the Authenticode signature of the file over its content (WINTRUST_ACTION_GENERIC_VERIFY_V2)
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static bool verifyFileSignature(string filePath)
		{
			// Copies a WINTRUST_FILE_INFO for the path into unmanaged memory, points
			// trustData.pFile at it, and calls WinVerifyTrust with the generic verify action. Only
			// a zero result counts as valid. The finally block frees the marshaled path string
			// through DestroyStructure, then releases the block, even if the call throws.
			WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO();
			fileInfo.pcwszFilePath = filePath;
			WINTRUST_DATA trustData = new WINTRUST_DATA();
			// The block size is cbStruct, the marshaled size of WINTRUST_FILE_INFO, so
			// StructureToPtr fills it exactly. fDeleteOld is false because the memory is freshly
			// allocated.
			trustData.pFile = Marshal.AllocHGlobal(fileInfo.cbStruct);
			Marshal.StructureToPtr(fileInfo, trustData.pFile, false);
			try
			{
				return WinVerifyTrust(IntPtr.Zero, new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), trustData) == 0;
			}
			finally
			{
				Marshal.DestroyStructure(trustData.pFile, typeof(WINTRUST_FILE_INFO));
				Marshal.FreeHGlobal(trustData.pFile);
			}
		}

		/// <summary>
		/// Method to return the list of files as per directory path
		/// </summary>
		/// <param name="folderPath"></param>
		/// <returns></returns>
		public static int getFilesList(string folderPath)
		{
			// Scans only the top level of folderPath, using case-sensitive substring tests on each
			// file name. Each match increments the count and overwrites indefendInstallerZipFile,
			// so after several matches the field holds the last one in Directory.GetFiles order.
			// With no match, the field keeps its previous value.
			String[] files = Directory.GetFiles(folderPath);
			string fileName = "";
			int itemCount = 0;
			foreach(string file in files)
			{
				fileName = "";
				fileName = Path.GetFileName(file);
				if (fileName.Contains("inDefend") && fileName.Contains(".zip"))
				{
					itemCount++;
					indefendInstallerZipFile = file;
				}
			}
			return itemCount;
		}

		/// <summary>
		/// Method to clean/delete existing temp installation directory
		/// </summary>
		public static void cleanUp()
		{
			// Deletes the temp folder and everything in it. A locked file or an access error is
			// printed and otherwise ignored.
			try
			{
				if (Directory.Exists(tempFolderPath))
				{
					Directory.Delete(tempFolderPath, true);
				}
			}
			catch ( Exception e )
			{
				consoleLog("Exception while cleanUp Files , " + e.ToString());
			}
		}

		public static void holdScreen()
		{
			// Blocks on Console.ReadLine until Enter is pressed unless silentFlag is set. Calls
			// made before Main sets silentFlag, such as on a duplicate instance, always wait.
			if(silentFlag == false)
			{ 
				Console.ReadLine();
			}
		}

		public static byte[] readFully ( Stream stream )
		{
			// Copies the stream into memory 32,768 bytes at a time until Read returns 0, then
			// returns everything read. With a CryptoStream, that final read also processes the
			// last block and removes its padding.
			byte[] buffer = new byte[ 32768 ];
			using ( MemoryStream ms = new MemoryStream() )
			{
				while ( true )
				{
					int read = stream.Read ( buffer, 0, buffer.Length );
					if ( read <= 0 )
						return ms.ToArray ();
					ms.Write ( buffer, 0, read );
				}
			}
		}

		/// <summary>
		/// Function to decrypt the build property file data
		/// </summary>
		/// <param name="encryptedData"></param>
		/// <param name="key"></param>
		/// <param name="iv"></param>
		/// <returns></returns>
		public static byte[] decrypt256(byte[] encryptedData, byte[] key, byte[] iv)
		{
			// Decrypts the whole byte array; the mode, padding and block size below must match the
			// settings used to encrypt the property file. Assigning Key resets KeySize to the
			// length of the array given, so the key array itself decides the effective key size.
			RijndaelManaged managed = new RijndaelManaged();
			// AES-256 in CBC mode
			managed.Mode = CipherMode.CBC;
			// PKCS#7 padding
			managed.Padding = PaddingMode.PKCS7;
			// 256 bit key
			managed.KeySize = 256;
			// 128 bit block size
			managed.BlockSize = 128;
			// Use the key and IV specified
			managed.Key = key;
			// The IV must be 16 bytes to match the 128-bit block size set above, and it must be
			// the same IV that encrypted the file.
			managed.IV = iv;
			// Now create a decryptor for the message
			ICryptoTransform transform = managed.CreateDecryptor();
			// And decrypt the full message
			using (MemoryStream rawStream = new MemoryStream(encryptedData))
			{
				using (CryptoStream cryptoStream = new CryptoStream(rawStream, transform, CryptoStreamMode.Read))
				{
					return readFully(cryptoStream);
				}
			}
		}
	}
}
