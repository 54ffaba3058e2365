// Stand-in for the framework's System.Management (WMI), which Mono only throws from. It answers
// the one query that MyUtils.IsEDocPrintPro makes,
//   SELECT * from Win32_Printer WHERE Name LIKE '<pattern>'
// over the printers of the EDOCPORT_HOME folder (the Interop.eDocPort stand-in's printers):
// each match has Name and DriverName, the driver's name read from driver.txt in its folder.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ManagementObjectSearcher : ComponentModel.Component
	{
		private readonly string query;

		public ManagementObjectSearcher(string queryString)
		{
			query = queryString;
		}

		public ManagementObjectCollection Get()
		{
			Match m = Regex.Match(query, @"^\s*SELECT\s+\*\s+FROM\s+Win32_Printer\s+WHERE\s+Name\s+LIKE\s+'((?:[^'\\]|\\.)*)'\s*$",
				RegexOptions.IgnoreCase | RegexOptions.Singleline);
			if (!m.Success)
				throw new ArgumentException("Invalid query: " + query);
			// The string literal's \\ and \' escapes first, then LIKE's %, _ and [..] sets.
			string pattern = Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1", RegexOptions.Singleline);
			Regex like = new Regex("^" + LikeToRegex(pattern) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

			ManagementObjectCollection found = new ManagementObjectCollection();
			string home = Environment.GetEnvironmentVariable("EDOCPORT_HOME");
			if (string.IsNullOrEmpty(home) || !Directory.Exists(home))
				return found;
			foreach (string folder in Directory.GetDirectories(home))
			{
				string name = Path.GetFileName(folder);
				if (!like.IsMatch(name))
					continue;
				string driverFile = Path.Combine(folder, "driver.txt");
				string driver = File.Exists(driverFile) ? File.ReadAllText(driverFile).Trim() : "";
				ManagementObject printer = new ManagementObject();
				printer.Properties.Add(new PropertyData("Name", name));
				printer.Properties.Add(new PropertyData("DriverName", driver));
				found.Add(printer);
			}
			return found;
		}

		private static string LikeToRegex(string pattern)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				int end = c == '[' ? pattern.IndexOf(']', Math.Min(i + 2, pattern.Length)) : -1;
				if (c == '%')
					sb.Append(".*");
				else if (c == '_')
					sb.Append('.');
				else if (end > 0)
				{
					// A set: [abc], [a-z], [^abc]; its first character may be ']' or '['.
					string set = pattern.Substring(i + 1, end - i - 1);
					sb.Append('[');
					for (int j = 0; j < set.Length; j++)
					{
						char s = set[j];
						if ((s == '^' && j == 0 && set.Length > 1) || (s == '-' && j > 0 && j < set.Length - 1))
							sb.Append(s);
						else
							sb.Append(char.IsLetterOrDigit(s) ? s.ToString() : "\\" + s);
					}
					sb.Append(']');
					i = end;
				}
				else
					sb.Append(Regex.Escape(c.ToString()));
			}
			return sb.ToString();
		}
	}

	public class ManagementObjectCollection : IEnumerable, IDisposable
	{
		private readonly List<ManagementObject> objects = new List<ManagementObject>();

		internal void Add(ManagementObject item)
		{
			objects.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return objects.GetEnumerator();
		}

		public void Dispose()
		{
		}
	}

	public class ManagementObject : ComponentModel.Component
	{
		public List<PropertyData> Properties { get; } = new List<PropertyData>();
	}

	public class PropertyData
	{
		internal PropertyData(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }
		public object Value { get; }
	}
}
