// Stand-in for the host program's plug-in contract: the host and its libraries are not part of
// this project, so this file declares only what WebPlugin and its host use.
using System;
using System.Collections;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;

namespace PluginInterface
{
	public enum DisplayTypes
	{
		Both
	}

	public delegate void EventAgencyLogOut();
	public delegate void EventLogOut();
	public delegate void EventReLoad();
	public delegate void EventInitData();
	public delegate void EventPlayMessage();
	public delegate void EventLockTree();

	public class ChgPWD
	{
	}

	public class PluginCommunicateInfo
	{
	}

	/// <summary>
	/// A plug-in's config, as the host loaded it from the plug-in's config file
	/// </summary>
	public class PluginConfigInfo
	{
		public XmlDocument XmlDoc { get; set; }
	}

	/// <summary>
	/// The host's settings file: each section holds &lt;add key="..." value="..."/&gt; entries
	/// </summary>
	public class ConfigurationInfo
	{
		private string myFileName;

		public ConfigurationInfo(string _fileName)
		{
			myFileName = _fileName;
		}

		/// <summary>
		/// Reads the named section of the settings file into a Hashtable of key to value
		/// </summary>
		public Hashtable getSection(string _name)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(myFileName);
			return (Hashtable)new DictionarySectionHandler().Create(null, null, xmlDoc.DocumentElement.SelectSingleNode(_name));
		}
	}

	public interface IPluginHost
	{
		Hashtable HtConfigInfo { get; }
		ConfigurationInfo ConfigurationInfo { get; }
	}

	public interface IPlugin
	{
		string Description { get; }
		void SetMessageEvent(EventHandler _messageEvent);
		void SetAgencyLogoutEvent(EventAgencyLogOut _AgencyLogoutEvent);
		void SetLogoutEvent(EventLogOut _LogoutEvent);
		void SetReLoad(EventReLoad _ReLoad);
		string Author { get; }
		IPluginHost Host { get; set; }
		int PluginNO { get; }
		string Name { get; }
		string Version { get; }
		string Text { get; }
		bool IsEnable { get; }
		bool IsNeedLoad { get; }
		DisplayTypes DisplayType { get; }
		string IpAddress { get; }
		int Port { get; }
		string CommunicationUrl { get; }
		void SetProgressEvent(EventInitData _initDataMainForm);
		void SetUnLock(bool _UnLock);
		void SetPlayMessage(EventPlayMessage _PlayMessage);
		void CloseForm();
		void SetLockTree(EventLockTree _LockTreeEvent);
		void Initialize();
		bool AgencyLogon(ref string info);
		bool Logon(ref string info);
		bool chgPWD(ChgPWD chgpwd, string newPWD, string oldPWD, ref string info);
		Form GetForm(bool isLoad, ref string info);
		void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin);
		void Dispose();
		string ConfigFileName { get; set; }
		Hashtable HashConfigSettings { get; set; }
		string SettingConfigName { get; set; }
	}
}
