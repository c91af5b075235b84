/*
 * Supplies static helpers that read the executing assembly's title and company attributes and
 * build per-machine and per-user data folders as system folder, then company, then title.
 * GetAllUserConfig and GetUserConfig put a bare file name into those folders. They pass it to
 * Config.factory with the "xml" adapter and UTF-8 encoding. The static fields at the end are
 * computed once, in textual order, when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;  // Assembly
using System.IO;

namespace Com.Syranex
{
	class Common
	{
		// Destination settings.
		public static string DefaultConfigName = "app.config";

		/// <summary>
		/// Only the first matching attribute of the executing assembly is read; an absent
		/// attribute, or any type other than title or company, yields an empty string.
		/// </summary>
		public static string GetAssembly(Type type)
		{
			object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(type, false);
			if (attributes != null && attributes.Length > 0)
			{
				if (type == typeof(AssemblyTitleAttribute))
				{
					return ((AssemblyTitleAttribute) attributes[0]).Title;
				}
				else if(type == typeof(AssemblyCompanyAttribute))
				{
					return ((AssemblyCompanyAttribute) attributes[0]).Company;
				}
			}
			return string.Empty;
		}

		public static string GetTitle()
		{
			return GetAssembly(typeof(AssemblyTitleAttribute));
		}

		public static string GetCompany()
		{
			return GetAssembly(typeof(AssemblyCompanyAttribute));
		}

		public static string GetSystemAllUserDirectory()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
		}

		public static string GetSystemCurrentUserDirectory()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
		}

		public static string GetAllUserDirectory()
		{
			string path = GetSystemAllUserDirectory();
			path = Path.Combine(path, Company);
			path = Path.Combine(path, Title);
			return path;
		}

		public static string GetUserDirectory()
		{
			string path = GetSystemCurrentUserDirectory();
			path = Path.Combine(path, Company);
			path = Path.Combine(path, Title);
			return path;
		}

		public static string GetMyPictureDirectory()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
		}

		public static string GetMyDocumentDirectory()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		}

		public static Config GetConfig(string adapter, string filename)
		{
			return GetConfig(adapter, "UTF-8", filename);
		}

		public static Config GetConfig(string adapter, string encoding, string filename)
		{
			Dictionary<string, object> parameter = new Dictionary<string, object>();
			parameter["filename"] = filename;
			parameter["encoding"] = encoding;
			return Config.factory(adapter, parameter);
		}

		public static Config GetAllUserConfig()
		{
			return GetAllUserConfig(DefaultConfigName);
		}

		public static Config GetAllUserConfig(string filename)
		{
			// Path.GetFileName drops any directory part, so "sub/app.config" still lands as
			// AllUserDirectory plus "app.config".
			string path = Path.Combine(AllUserDirectory, Path.GetFileName(filename));
			return GetConfig("xml", path);
		}

		public static Config GetUserConfig()
		{
			return GetUserConfig(DefaultConfigName);
		}

		public static Config GetUserConfig(string filename)
		{
			string path = Path.Combine(UserDirectory, Path.GetFileName(filename));
			return GetConfig("xml", path);
		}

		/// <summary>
		/// Title and Company must stay declared above AllUserDirectory and UserDirectory, because
		/// static initializers run in order and a null part makes Path.Combine throw.
		/// </summary>
		public static string Title = GetTitle();

		public static string Company = GetCompany();

		public static string AllUserDirectory = GetAllUserDirectory();

		public static string UserDirectory = GetUserDirectory();

	}
}
