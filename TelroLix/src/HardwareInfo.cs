/*
 * Collects hardware identifiers from WMI and turns them into one hash string for this computer.
 * The constructor runs every query at once. It reads the processor and the BIOS, then the physical
 * disk and the logical disk that hold the system folder's drive. Selected properties go into a
 * sorted list keyed "class:property". The processor, BIOS, disk serial and volume serial values
 * are then joined and MD5-hashed into lowercase hex. A WMI query that fails shows a message box
 * and leaves its values missing, so the hash is still built from whatever was collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace TelroLix
{
	/// <summary>
	/// Methoden zum Erzeugen des computerspezifischen HardwareHash Strings
	/// </summary>
	public class HardwareInfo : IHardwareInfo
	{
		private string windowsDirectory;
		
		private SortedList<string, string> tableValueName = new SortedList<string, string>();

		/// <summary>
		/// Keys are "WmiClass:Property", or just the class when no property name is given. When a
		/// query returns several instances, the last instance written for a key replaces the
		/// earlier ones.
		/// </summary>
		private SortedList<string, string> values = new SortedList<string, string>();

		public string computerName ;
		public string processorID;
		public string biosID;
		public string harddiskID;
		public string logicalDiskID;

		public string hardwareHash;
		
		public string getHardwareHash()
		{
			return hardwareHash;
		}
		
		public SortedList<string, string> getValues()
		{
			return values;
		}

		/// <summary>
		/// Example: ("Win32_BIOS", "SerialNumber", v) stores v under "Win32_BIOS:SerialNumber". An
		/// existing entry for the same key is overwritten rather than duplicated.
		/// </summary>
		private void AddValue(string table, string valueName, string value)
		{
			string key = table;
			if (!string.IsNullOrEmpty( valueName))
			{
				key = key + ":" + valueName;
			}
			values[key] = value;
		}

		private void AddValues( string table, string[] keys)
		{
			AddValuesWithName( table, keys);
		}

		/// <summary>
		/// A null name means the target device could not be resolved. Nothing is stored, so later
		/// lookups for this class return null.
		/// </summary>
		private void AddValues( string table, string[] keys, string name)
		{
			if (null == name)
			{
				return;
			}
			AddValuesWithName(table, keys, name);
		}
		
		/// <summary>
		/// With a name, only instances whose Name (or Caption) equals it case-insensitively are
		/// recorded. For Win32_LogicalDisk the query is also narrowed in WQL to DriveType 3 or 6.
		/// </summary>
		private void AddValuesWithName( string table, string[] keys, string name = null)
		{
			ManagementObjectSearcher searcher;
			if (( name != null) && (table.Equals("Win32_LogicalDisk")))
			{
				searcher = new ManagementObjectSearcher("SELECT * FROM " + table + " WHERE (DriveType=3 or DriveType=6)");
			}
			else
			{
				searcher = new ManagementObjectSearcher("SELECT * FROM " + table);
			}

			try
			{
				foreach (ManagementObject queryObj in searcher.Get())
				{
					string tablename = null;
					// The indexer throws for a missing property, and ToString throws on a null
					// value. Either failure falls through to Caption, and after that to the
					// "<unknown>" placeholder.
					foreach (string namePropertyValue in new string[] { "Name", "Caption" })
					{
						try
						{
							// get information from Name- or CaptionProperty
							tablename = queryObj[namePropertyValue].ToString();
							break;
						}
						catch (Exception)
						{
						}
					}

					if (null == tablename)
					{
						tablename = "<unknown>";
					}
					
					if ((name == null) || (tablename.Equals( name, StringComparison.CurrentCultureIgnoreCase)))
					{
						// Records which instance supplied the values, under the key
						// "Class:<Name>".
						AddValue( table, "<Name>", tablename);
					
						foreach (PropertyData prop in queryObj.Properties)
						{
							// Property names are matched case-insensitively against the wanted
							// keys. Null values are skipped, so their keys stay absent.
							if (Contains( keys, prop.Name) && (prop.Value != null))
							{
								AddValue( table, prop.Name, prop.Value.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception while enumerating stops only this class. The constructor continues
				// with the next query.
				MessageBox.Show( "error retrieving Hardware Information\n  " + table + "\nMessage:\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		
		/// <summary>
		/// Each entry is cast to string. The comparison ignores case under the current culture.
		/// </summary>
		private bool Contains(Array stringArray, string key)
		{
			foreach(var entry in stringArray)
			{
				if( ((string) entry).Equals(key,  StringComparison.CurrentCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Walks the logical drive (e.g. "C:") to its partition, then to the physical drive. It
		/// returns the drive's DeviceID, or null when no association is found. With several
		/// matches, the last one wins.
		/// </summary>
		private string getDeviceID(string logicalDrive)
		{
			string DeviceID = null;
			
			
			// Find Win32_LogicalDisk for WindowsDirectory 
			// Win32_LogicalDisk.DeviceID = "C:"
			ManagementObjectSearcher logicalDiskSearcher = new ManagementObjectSearcher( "ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + logicalDrive + "'} WHERE AssocClass = Win32_LogicalDiskToPartition");
			foreach( ManagementBaseObject Ergebnis1 in logicalDiskSearcher.Get())
			{
				// retrieve Win32_DiskPartition
				ManagementObjectSearcher Ergebnis2 = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + Ergebnis1["DeviceID"]?.ToString() + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition");
				foreach (ManagementBaseObject Ergebnis2o in Ergebnis2.Get())
				{
					DeviceID = Ergebnis2o["DeviceID"].ToString();
				}
			}
			
			return DeviceID;
		}
		
		private string getValue(string key)
		{
			if (values.Keys.Contains(key))
			{
				return values[key];
			}
			
			return null;
		}
		
		/// <summary>
		/// Example: the system folder "C:\Windows\system32" gives "C:". A path without a drive
		/// letter in second position falls back to "C:".
		/// </summary>
		private string getWindowsDrive()
		{
			if( windowsDirectory[ 1] == ':')
			{
				return windowsDirectory.Substring( 0, 2);
			}

			return "C:";
		}
		
		/// <summary>
		/// windowsDirectory must be set first because both disk queries derive the drive from it.
		/// The disk-drive query needs the DeviceID resolved by getDeviceID so it can select the
		/// physical drive that holds that partition.
		/// </summary>
		public HardwareInfo()
		{
			windowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);
			
			AddValues("Win32_Processor", new[] { "Caption", "ProcessorId" });
			AddValues("Win32_BIOS", new[] { "Caption", "Version", "SerialNumber" });

			AddValues("Win32_DiskDrive", new[] { "Caption", "SerialNumber" }, getDeviceID( getWindowsDrive()));
			AddValues("Win32_LogicalDisk", new[] { "Caption", "VolumeSerialNumber" }, getWindowsDrive());
			
			// The computer name is kept for callers but is not part of the hash.
			computerName = Environment.GetEnvironmentVariable("ComputerName");
			processorID = getValue("Win32_Processor:ProcessorId");
			
			biosID = getValue( "Win32_BIOS:SerialNumber");
			harddiskID = getValue("Win32_DiskDrive:SerialNumber");
			logicalDiskID = getValue("Win32_LogicalDisk:VolumeSerialNumber");
			
			// Only the processor gets a placeholder. Missing BIOS or disk values are null, and
			// null contributes empty text to the concatenation.
			if (null == processorID)
			{
				processorID = "<unknown>";
			}

			// Produces 32 lowercase hex characters, two per byte of the 16-byte digest.
			hardwareHash = ComputeMD5Hash(processorID + biosID + harddiskID + logicalDiskID);
		}

		/// <summary>
		/// Create a SHA256 hash string from rawData
		/// </summary>
		private static string ComputeSHA256Hash(string rawData)
		{
			// The 32-byte digest becomes 64 lowercase hex characters, because "x2" pads each byte
			// (e.g. 10 becomes "0a").
			using (SHA256 sha256 = SHA256.Create())
			{
				byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(rawData));
				StringBuilder builder = new StringBuilder();
				for (int i = 0; i < bytes.Length; i++)
				{
					builder.Append(bytes[i].ToString("x2"));
				}
				return builder.ToString();
			}
		}
		
		/// <summary>
		///  Create a MD5 hash string from rawData
		/// </summary>
		private static string ComputeMD5Hash(string rawData)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(rawData));
				StringBuilder builder = new StringBuilder();
				for (int i = 0; i < bytes.Length; i++)
				{
					builder.Append(bytes[i].ToString("x2"));
				}
				return builder.ToString();
			}
		}
	}
}
