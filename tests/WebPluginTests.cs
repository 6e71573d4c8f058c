/*
 * Tests run WebPlugin through the example host's Join, which loads the shipped config file and
 * sets the plug-in's Host, then change that loaded config in memory before Initialize. The
 * Initialize helper writes a fresh temporary host settings file with the given CurServer each
 * time, so one test can re-initialize the same plug-in several times with different settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PluginInterface;
using Xunit;

namespace WebPlugin.Tests
{
	/// <summary>
	/// Joins WebPlugin through the example host, with the shipped config and host settings from a file
	/// </summary>
	public class WebPluginTests
	{
		private WebPlugin myPlugin = new WebPlugin();

		/// <summary>
		/// Initializes the plug-in with the shipped config, the given elements set to the given texts
		/// </summary>
		private void Initialize(string _curServer, params string[] _settings)
		{
			string hostFile = Path.GetTempFileName();
			File.WriteAllText(hostFile, "<Settings><Systems><add key=\"CurServer\" value=\"" + _curServer + "\"/></Systems></Settings>");
			// Join returns the same XmlDocument it stores under the plug-in's Name in
			// HtConfigInfo, so edits to this root element change the config the host holds.
			XmlElement configInfo = new Example.Program(hostFile).Join(myPlugin).DocumentElement;
			// _settings holds element name and text pairs, so ("Enable", "TRUE") sets
			// <Enable>TRUE</Enable>; an odd count throws at _settings[i + 1].
			for(int i = 0; i < _settings.Length; i += 2)
			{
				// The indexer returns the first child element with that name, or null, so missing
				// elements are added before their text is set.
				if(configInfo[_settings[i]] == null)
					configInfo.AppendChild(configInfo.OwnerDocument.CreateElement(_settings[i]));
				configInfo[_settings[i]].InnerText = _settings[i + 1];
			}
			myPlugin.Initialize();
			// getSection loads the settings file on every call, so the file is deleted only after
			// Initialize is done.
			File.Delete(hostFile);
		}

		[Fact]
		public void InitializeTakesTheServerOfTheHostsLine()
		{
			Initialize("0");
			Assert.Equal("http://127.0.0.1:8080/index.html", myPlugin.CommunicationUrl);
			Initialize("1", "CurNetcomServer", "1", "Http", "https://", "CommunicationUrl", "home");
			Assert.Equal("127.0.0.1", myPlugin.IpAddress);
			Assert.Equal(8082, myPlugin.Port);
			Assert.Equal("https://127.0.0.1:8082/home", myPlugin.CommunicationUrl);
			Initialize("1", "CurNetcomServer", "-1");
			Assert.Contains(myPlugin.Port, new int[] { 8081, 8082 });
			Initialize("0", "CurTelecomServer", "1");
			Assert.False(myPlugin.IsEnable);
		}

		[Fact]
		public void InitializeAppliesEnableTextAndDisplayType()
		{
			Initialize("0", "Enable", "TRUE", "Text", "Home", "DisplayTypes", "2");
			Assert.True(myPlugin.IsEnable);
			Assert.Equal("Home", myPlugin.Text);
			Assert.Equal((DisplayTypes)2, myPlugin.DisplayType);
			Initialize("0", "Enable", "no");
			Assert.False(myPlugin.IsEnable);
		}

		[Fact]
		public void WithoutHostOrItsConfigThePluginIsDisabled()
		{
			WebPlugin plugin = new WebPlugin();
			plugin.Initialize();
			Assert.False(plugin.IsEnable);
			Assert.Equal(string.Empty, plugin.CommunicationUrl);
			// Join is never called here, so the host's HtConfigInfo stays empty.
			plugin.Host = new Example.Program("Host.xml");
			plugin.Initialize();
			Assert.False(plugin.IsEnable);
		}

		[Fact]
		public void LogonSucceedsAndPasswordChangeIsRefused()
		{
			string info = null;
			Assert.True(myPlugin.Logon(ref info));
			Assert.Equal("登录成功！", info);
			info = null;
			Assert.True(myPlugin.AgencyLogon(ref info));
			Assert.Equal("登录成功！", info);
			Assert.False(myPlugin.chgPWD(new ChgPWD(), "new", "old", ref info));
			Assert.Equal("此插件不支持修改密码！", info);
		}

		[Fact]
		public void GetFormKeepsOneBrowseFormUntilItIsClosed()
		{
			string info = null;
			// Before Initialize, GetForm is expected to throw UriFormatException.
			Assert.Throws<UriFormatException>(() => myPlugin.GetForm(false, ref info));
			Initialize("0");
			Form form = myPlugin.GetForm(false, ref info);
			Assert.IsType<BrowseForm>(form);
			Assert.Same(form, myPlugin.GetForm(true, ref info));
			form.Close();
			Assert.NotSame(form, myPlugin.GetForm(true, ref info));
		}

		[Fact]
		public void DisposeClosesTheForm()
		{
			string info = null;
			Initialize("0");
			Form form = myPlugin.GetForm(true, ref info);
			myPlugin.Dispose();
			Assert.True(form.IsDisposed);
		}
	}
}
