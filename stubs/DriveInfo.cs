// Stand-in for System.IO.DriveInfo, compiled in builds that are not on Windows: Mono lists mount points, where
// drive C:\ never stands. Here drive C:\ is this machine's root file system, with its real free space.
namespace Automated_Agent_Installer
{
	class DriveInfo
	{
		private System.IO.DriveInfo rootFileSystem = new System.IO.DriveInfo("/");

		public static DriveInfo[] GetDrives()
		{
			return new DriveInfo[] { new DriveInfo() };
		}

		public string Name
		{
			get { return @"C:\"; }
		}

		public bool IsReady
		{
			get { return rootFileSystem.IsReady; }
		}

		public long TotalFreeSpace
		{
			get { return rootFileSystem.TotalFreeSpace; }
		}
	}
}
