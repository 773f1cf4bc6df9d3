using System;
using System.Collections;
using System.Xml;
using report;

namespace resource_handler
{
	/// <summary>
	/// Holds the strings of one language file and hands them out by their ID.
	/// The language file is XML of data elements, each named by its name attribute.
	/// Public, so that the report stylesheets can call GetString through the urn:GUIRes
	/// extension object.
	/// </summary>
	public class CResourceHandler
	{
		private Hashtable resStrings;

		/// <summary>
		/// Loads every string of the given language file
		/// </summary>
		/// <param name="languageFile">path of the language file</param>
		public CResourceHandler(string languageFile)
		{
			resStrings = new Hashtable();

			XmlDocument docLanguage = new XmlDocument();
			docLanguage.XmlResolver = null;
			docLanguage.Load(languageFile);

			foreach(XmlElement dataNode in docLanguage.GetElementsByTagName(CReportConstants.DATA))
			{
				resStrings[dataNode.GetAttribute(CReportConstants.NAME)] = dataNode.InnerText;
			}
		}

		/// <summary>
		/// Returns the string of the given ID, or an empty string for an unknown ID
		/// </summary>
		/// <param name="id">resource string ID</param>
		public string GetString(string id)
		{
			string value = null;
			if(id != null)
				value = (string)resStrings[id];
			return (value == null) ? string.Empty : value;
		}
	}
}
