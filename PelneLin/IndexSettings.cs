/*
 * Holds per-index inclusion and exclusion lists plus two ignore flags, and reads or writes them as
 * XML through XmlSerializer. Both load and save hold a named mutex, so threads and processes
 * opening the same name never overlap their file access.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace PelneLin
{
	public class IndexSettings
	{
		static Mutex svSettingsMutex = new Mutex(false, zz558z.zz1af4zz("Pmdt a2 JaZ 0xobmtcX kxeWm tcYV hC Z11ecUxebW1i Z2BsWEZubV5x")); // guards loading and saving of the settings file across threads and processes

		public int forceCount;
		public string[] inclusions = new string[0];
		public string[] exclusions = new string[0];
		public bool ignoreGlobalInclusions;
		public bool ignoreGlobalExclusions;

		public void load(string pathname)
		{
			TakeMutex();
			try
			{
				StreamReader reader = null;
				try { reader = new StreamReader(pathname); }
				catch (IOException)
				{
					// A missing or unreadable file counts as no settings: the fields keep their
					// current values, and the finally block still releases the mutex.
					return;
				}
				XmlSerializer serializer  = new XmlSerializer(typeof(IndexSettings));
				// Deserializing into a separate instance and then copying field by field leaves
				// this object unchanged if Deserialize throws.
				IndexSettings r = (IndexSettings)serializer.Deserialize(reader);
				reader.Close();
				forceCount             = r.forceCount;
				inclusions             = r.inclusions;
				exclusions             = r.exclusions;
				ignoreGlobalInclusions = r.ignoreGlobalInclusions;
				ignoreGlobalExclusions = r.ignoreGlobalExclusions;
			}
			finally
			{
				ReleaseMutex();
			}
		}

		public void save(string pathname)
		{
			TakeMutex();
			try
			{
				StreamWriter writer = new StreamWriter(pathname);
				XmlSerializer serializer  = new XmlSerializer(typeof(IndexSettings));
				serializer.Serialize(writer, this);
				writer.Close();
			}
			catch (Exception)
			{
				// ignore errors.
			}
			finally
			{
				ReleaseMutex();
			}
		}

		static void TakeMutex()
		{
			try { svSettingsMutex.WaitOne(); }
			catch (AbandonedMutexException) { /* the mutex is still acquired when it was abandoned, so carry on */ }
		}

		static void ReleaseMutex()
		{
			svSettingsMutex.ReleaseMutex();
		}
	}
}
