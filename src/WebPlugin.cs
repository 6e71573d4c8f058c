using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PluginInterface;
using ToolsLibrary.util;

namespace WebPlugin
{
	public class WebPlugin:IPlugin
	{
		private int myPluginNO = 5;
		private string myName = "FENBENEX_Web";
		private string myConfigFileName = "FENBENEX_Web.xml";
		private string myDescription = "交易所主页";
		private string myAuthor = "王明";
		private string myText = string.Empty;
		private bool myIsEnable = true;
		private bool myIsNeedLoad = false;//是否需加载
		private DisplayTypes myDisplayType = DisplayTypes.Both;
		private Form myPreLoginForm = null;
		private Form myLoginedForm = null;
		private string myIpAddress = string.Empty;//交易所IP
		private int myPort = 0;//端口
		private string myCommunicationUrl = string.Empty;//网址
		private string myHttp="http://";
		#region Implement of IPlugin

		public WebPlugin()
		{
		}

		public string Description
		{
			get
			{
				return myDescription;
			}
		}

		private IPluginHost myHost = null;

		private Hashtable myHashConfigSettings = new Hashtable ();

		/// <summary>
		/// Plugin will be added with MessageCenter
		/// </summary>
		/// <param name="_messageEvent">the event prepared for SendMessageEvent</param>
		public void SetMessageEvent(EventHandler _messageEvent)
		{
		}

		/// <summary>
		/// plugin will be added to EventAgencyLogout
		/// </summary>
		/// <param name="_AgencyLogoutEvent"></param>
		public void SetAgencyLogoutEvent(EventAgencyLogOut _AgencyLogoutEvent)
		{
		}

		/// <summary>
		/// plugin will be added to EventLogOut
		/// </summary>
		/// <param name="_LogoutEvent"></param>
		public void SetLogoutEvent(EventLogOut _LogoutEvent)
		{
		}

		/// <summary>
		/// plugin will be added to EventReLoad
		/// </summary>
		/// <param name="_ReLoad"></param>
		public void SetReLoad(EventReLoad _ReLoad)
		{
		}

		/// <summary>
		/// Plugin's author
		/// </summary>
		public string Author
		{
			get
			{
				return myAuthor;
			}
		}

		/// <summary>
		/// set the plugin's current hosting-environment
		/// </summary>
		public IPluginHost Host
		{
			get
			{
				return myHost;
			}
			set
			{
				myHost = value;
			}
		}

		/// <summary>
		/// plugin No.
		/// </summary>
		public int PluginNO
		{
			get
			{
				return myPluginNO;
			}
		}

		public string Name
		{
			get
			{
				return myName;
			}
		}

		/// <summary>
		/// plugin version
		/// </summary>
		public string Version
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		/// <summary>
		/// plugin text
		/// </summary>
		public string Text
		{
			get
			{
				return myText;
			}
		}

		/// <summary>
		/// plugin enable
		/// </summary>
		public bool IsEnable
		{
			get
			{
				return myIsEnable;
			}
		}

		/// <summary>
		/// plugin is need load
		/// </summary>
		public bool IsNeedLoad
		{
			get
			{
				return myIsNeedLoad;
			}
		}

		/// <summary>
		/// plugin display type
		/// </summary>
		public DisplayTypes DisplayType
		{
			get
			{
				return myDisplayType;
			}
		}

		/// <summary>
		/// plugin IP address
		/// </summary>
		public string IpAddress
		{
			get
			{
				return myIpAddress;
			}
		}

		/// <summary>
		/// plugin Port
		/// </summary>
		public int Port
		{
			get
			{
				return myPort;
			}
		}

		public string CommunicationUrl
		{
			get
			{
				return myCommunicationUrl;
			}
		}

		/// <summary>
		/// plugin will be added to EventInitData
		/// </summary>
		/// <param name="_initDataMainForm">list of the initial data in the main form</param>
		public void SetProgressEvent(EventInitData _initDataMainForm)
		{
		}

		public void SetUnLock(bool _UnLock)
		{

		}

		public void SetPlayMessage(EventPlayMessage _PlayMessage)
		{

		}

		public void CloseForm()
		{

		}

		public void SetLockTree(EventLockTree _LockTreeEvent)
		{

		}

		#endregion Implement of IPlugin

		/// <summary>
		/// 初始化 Plugin
		/// </summary>
		public void Initialize()
		{
			string strEnable = string.Empty;
			string strText = string.Empty;
			string strTelecomServer = string.Empty;
			string strNetcomServer = string.Empty;
			string strCommunicationUrl = string.Empty;
			XmlDocument myXmlDoc = null;
			if(myHost!=null&&myHost.HtConfigInfo!=null)
			{
				// The config entry is looked up by the plugin name, which must match the key the
				// host uses; without an entry the plugin is disabled.
				PluginConfigInfo pluginConfigInfo = (PluginConfigInfo)myHost.HtConfigInfo[myName];
				if(pluginConfigInfo!=null)
					myXmlDoc = pluginConfigInfo.XmlDoc;
			}
			if(myXmlDoc==null)
				myIsEnable= false;
			else
			{
				XmlNode configInfo = myXmlDoc.SelectSingleNode("ConfigInfo");
				if(configInfo.SelectSingleNode("Enable")!=null)
					strEnable = configInfo.SelectSingleNode("Enable").InnerText.Trim();
				if(configInfo.SelectSingleNode("Text")!=null)
					strText = configInfo.SelectSingleNode("Text").InnerText.Trim();
				if(configInfo.SelectSingleNode("Http")!=null)
					myHttp=configInfo.SelectSingleNode("Http").InnerText.Trim();
				if(configInfo.SelectSingleNode("CommunicationUrl")!=null)
					strCommunicationUrl = configInfo.SelectSingleNode("CommunicationUrl").InnerText.Trim();
				if(configInfo.SelectSingleNode("CurTelecomServer")!=null)
					strTelecomServer = configInfo.SelectSingleNode("CurTelecomServer").InnerText.Trim();
				if(configInfo.SelectSingleNode("CurNetcomServer")!=null)
					strNetcomServer = configInfo.SelectSingleNode("CurNetcomServer").InnerText.Trim();
				if(configInfo.SelectSingleNode("DisplayTypes")!=null)
				{
					// The number is cast straight to DisplayTypes, so it must be an integer and is
					// not checked against the defined members.
					myDisplayType = (DisplayTypes)int.Parse(configInfo.SelectSingleNode("DisplayTypes").InnerText.Trim());
				}

				// Enable and Text are only applied when a config document exists; without one the
				// plugin is disabled and the address stays empty.
				myIsEnable = Tools.StrToBool(strEnable);
				myText = strText;

				// Reads the host's Systems section even though the plugin's own XML was found, so
				// Initialize needs both.
				Hashtable hashtable = myHost.ConfigurationInfo.getSection("Systems");
				int serverLine = Tools.StrToInt((string)hashtable["CurServer"]);
				XmlNode groupnode = null;
				int index = -1;
				// CurServer 0 selects the telecom server list; any other value selects the netcom
				// list.
				if(serverLine == 0)
				{
					index = Tools.StrToInt(strTelecomServer);
					groupnode = configInfo.SelectSingleNode("AllTelecomServer");
				}
				else
				{
					index = Tools.StrToInt(strNetcomServer);
					groupnode = configInfo.SelectSingleNode("AllNetcomServer");
				}

				// A stored server index of -1 means no fixed choice, so a server is picked at
				// random; Next(n) returns 0..n-1.
				if(index == -1)
				{
					index = new Random().Next(groupnode.ChildNodes.Count);
				}

				// Any other index is used as given; where the group holds no server at the index
				// (or none at all) the plugin is disabled.
				XmlElement selectedNode = (XmlElement)groupnode.ChildNodes[index];
				if(selectedNode == null)
				{
					myIsEnable = false;
					return;
				}
				if(selectedNode.SelectSingleNode("IPAddress")!=null)
					myIpAddress = selectedNode.SelectSingleNode("IPAddress").InnerText.Trim();
				if(selectedNode.SelectSingleNode("Port")!=null)
					myPort = Tools.StrToInt(selectedNode.SelectSingleNode("Port").InnerText.Trim());
				
				myCommunicationUrl = myHttp+ myIpAddress+":"+myPort+"/"+strCommunicationUrl;
			}
		}

		/// <summary>
		/// 代理登录
		/// </summary>
		/// <param name="info">登录后的信息</param>
		/// <returns></returns>
		public bool AgencyLogon(ref string info)
		{
			info = "登录成功！";
			return true;
		}

		/// <summary>
		/// Login always succeeds because this plugin only shows a web page and needs no account.
		/// </summary>
		public bool Logon(ref string info)
		{
			info = "登录成功！";
			return true;
		}

		/// <summary>
		/// Password change is always refused with a message in info.
		/// </summary>
		public bool chgPWD(ChgPWD chgpwd, string newPWD, string oldPWD, ref string info)
		{
			info = "此插件不支持修改密码！";
			return false;
		}
		/// <summary>
		/// The same BrowseForm instance serves both before and after login; the logged-in reference
		/// only points at it. A new form is built only when none exists or the old one was
		/// disposed, so reopening keeps the loaded page.
		/// </summary>
		public Form GetForm(bool isLoad, ref string info)
		{
			if(!isLoad)
			{
				if(myPreLoginForm == null || myPreLoginForm.IsDisposed)
				{
					// Uri throws if the address is empty, so GetForm needs Initialize to have run
					// with a usable config.
					myPreLoginForm = new BrowseForm(new Uri(myCommunicationUrl));
				}
				return myPreLoginForm;
			}
			else
			{
				myLoginedForm = GetForm(false, ref info);
				return myLoginedForm;
			}
		}

		/// <summary>
		/// 插件间通讯接口
		/// </summary>
		/// <param name="pluginCommunicateInfo"></param>
		/// <param name="Plugin"></param>
		public void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin)
		{
		}

		/// <summary>
		/// 断开插件
		/// </summary>
		public void Dispose()
		{
			// Both fields may hold the same form; the IsDisposed checks keep the second Close from
			// acting on a form the first already closed and disposed.
			if(myPreLoginForm != null && !myPreLoginForm.IsDisposed)
			{
				myPreLoginForm.Close();
			}
			if(myLoginedForm != null && !myLoginedForm.IsDisposed)
			{
				myLoginedForm.Close();
			}
		}

		public string ConfigFileName
		{
			set
			{
				myConfigFileName = value;
			}
			get
			{
				return myConfigFileName;
			}
		}

		public Hashtable HashConfigSettings
		{
			set
			{
				myHashConfigSettings = value;
			}
			get
			{
				return myHashConfigSettings;
			}
		}

		private string mySettingConfigName = "";
		public string SettingConfigName
		{
			set
			{
				mySettingConfigName=value;
			}
			get
			{
				return mySettingConfigName;
			}
		}
	}
}
