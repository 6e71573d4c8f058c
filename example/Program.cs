using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PluginInterface;

namespace Example
{
	/// <summary>
	/// Does the host program's part: loads the plug-in's config, starts the plug-in and shows its form
	/// </summary>
	public class Program:IPluginHost
	{
		private Hashtable myHtConfigInfo = new Hashtable();
		private ConfigurationInfo myConfigurationInfo;

		public Program(string _hostFileName)
		{
			myConfigurationInfo = new ConfigurationInfo(_hostFileName);
		}

		public Hashtable HtConfigInfo
		{
			get
			{
				return myHtConfigInfo;
			}
		}

		public ConfigurationInfo ConfigurationInfo
		{
			get
			{
				return myConfigurationInfo;
			}
		}

		/// <summary>
		/// Loads the plug-in's config file from beside the program under the plug-in's Name and becomes its host
		/// </summary>
		/// <returns>the plug-in's config</returns>
		public XmlDocument Join(IPlugin _plugin)
		{
			PluginConfigInfo pluginConfigInfo = new PluginConfigInfo();
			pluginConfigInfo.XmlDoc = new XmlDocument();
			pluginConfigInfo.XmlDoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _plugin.ConfigFileName));
			myHtConfigInfo[_plugin.Name] = pluginConfigInfo;
			_plugin.Host = this;
			return pluginConfigInfo.XmlDoc;
		}

		[STAThread]
		public static void Main()
		{
			IPlugin plugin = new WebPlugin.WebPlugin();
			new Program(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.xml")).Join(plugin);
			plugin.Initialize();
			if(!plugin.IsEnable)
			{
				Console.WriteLine(plugin.Name + " is disabled");
				return;
			}
			Console.WriteLine("Name: " + plugin.Name);
			Console.WriteLine("Description: " + plugin.Description);
			Console.WriteLine("Version: " + plugin.Version);
			Console.WriteLine("Text: " + plugin.Text);
			Console.WriteLine("CommunicationUrl: " + plugin.CommunicationUrl);
			string info = string.Empty;
			plugin.Logon(ref info);
			Console.WriteLine("Logon: " + info);
			Application.Run(plugin.GetForm(true, ref info));
			plugin.Dispose();
		}
	}
}
