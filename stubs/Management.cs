// Stand-in for WMI (System.Management), compiled in builds that are not on Windows: Mono's System.Management is empty.
// Get() answers for the class named after FROM. When the folder named by the environment variable WMI_STANDIN_DIR
// holds <ClassName>.txt, each block of Property=Value lines in it (blocks apart by a blank line) is one instance;
// otherwise Win32_ComputerSystem has one instance whose TotalPhysicalMemory is this machine's memory in bytes
// (MemTotal in /proc/meminfo), and other classes have none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Automated_Agent_Installer
{
	class ManagementObjectSearcher
	{
		private string query;

		public ManagementObjectSearcher( string query )
		{
			this.query = query;
		}

		public ManagementObjectSearcher( string scope, string query )
		{
			this.query = query;
		}

		public ManagementObjectCollection Get()
		{
			string className = Regex.Match(query, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
			string folder = Environment.GetEnvironmentVariable("WMI_STANDIN_DIR");
			string classFile = string.IsNullOrEmpty(folder) ? "" : Path.Combine(folder, className + ".txt");
			List<ManagementObject> instances = new List<ManagementObject>();
			if ( File.Exists(classFile) )
			{
				foreach ( string block in Regex.Split(File.ReadAllText(classFile).Replace("\r", ""), @"\n\s*\n") )
				{
					ManagementObject instance = new ManagementObject();
					foreach ( string line in block.Split('\n') )
					{
						int equals = line.IndexOf('=');
						if ( equals > 0 )
						{
							instance.properties[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
						}
					}
					if ( instance.properties.Count > 0 )
					{
						instances.Add(instance);
					}
				}
			}
			else if ( className.Equals("Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase) )
			{
				string memTotal = File.ReadAllLines("/proc/meminfo").First(line => line.StartsWith("MemTotal:"));
				ManagementObject computer = new ManagementObject();
				computer.properties["TotalPhysicalMemory"] = ulong.Parse(Regex.Match(memTotal, @"\d+").Value) * 1024;
				instances.Add(computer);
			}
			return new ManagementObjectCollection(instances);
		}
	}

	class ManagementObjectCollection : IEnumerable<ManagementObject>
	{
		private List<ManagementObject> instances;

		public ManagementObjectCollection( List<ManagementObject> instances )
		{
			this.instances = instances;
		}

		public int Count
		{
			get { return instances.Count; }
		}

		public IEnumerator<ManagementObject> GetEnumerator()
		{
			return instances.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	class ManagementObject
	{
		internal Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public object this[ string propertyName ]
		{
			get
			{
				object value;
				properties.TryGetValue(propertyName, out value);
				return value;
			}
		}
	}
}
