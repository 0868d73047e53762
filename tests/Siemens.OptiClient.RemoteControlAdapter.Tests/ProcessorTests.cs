/*
 * Tests the remote-control processors end to end over the client's named pipe. Each test starts
 * plug-in providers through the plug-in manager; the collaboration server provider reads its data
 * from an XML store that is written next to the application. WithServer and Talk give a test body
 * an ask function and the caller. Ask stamps a fresh correlation id on the request, writes it as
 * XML and blocks until the reply with that id arrives, while the caller also collects events.
 * BrowserProvider records the addresses it is asked to open, so the directory-search test can
 * check the address that was built. Tests in the named collection run one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CollaborationServer;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using Xunit;
using Caller = Siemens.OptiClient.RemoteControlAdapter.Tests.RemoteControlServiceTests.Caller;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;
using Path = System.IO.Path;

namespace Siemens.OptiClient.RemoteControlAdapter.Tests
{
	/// <summary>
	/// A browser that notes the addresses it is asked to open.
	/// </summary>
	public class BrowserService : ConnectionService
	{
		/// <summary>
		/// Written under a lock on the list itself; tests read it only after waiting for the
		/// expected count.
		/// </summary>
		public readonly List<string> Opened = new List<string>();

		public BrowserService(Plugin plugin) : base(plugin, true, MediaTypes.WebBrowser, "Browser", "Browser") { }

		/// <summary>
		/// Any destination is accepted.
		/// </summary>
		public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination) { return new ResultArgs(true); }

		public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
		{
			lock (Opened) Opened.Add(uriDestination.FullUri);
			return new ResultArgs(true);
		}
	}

	[PluginDescription("Browser provider")]
	[Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
	public class BrowserProvider : Provider
	{
		public readonly BrowserService Browser;

		public BrowserProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
		{
			// The service is built in the constructor, so it is in place when GetServices is
			// called.
			Browser = new BrowserService(this);
			IsConnected = true;
		}

		public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
		{
			yield return Browser;
		}
	}

	/// <summary>
	/// The processors of each family answer over the client's pipe, with the collaboration
	/// stand-in as the UC server.
	/// </summary>
	[Collection("RemoteControlService")]
	public class ProcessorTests
	{
		/// <summary>
		/// The store holds the own user and number, the dial-up rules, one contact, one directory
		/// user, the configurations of two plug-ins, and the web address and port that the portal
		/// links are built from. By the dial-up rules, a number that begins with the long-distance
		/// prefix 0 gets country code 49 in place of the 0, which is the form the conference tests
		/// expect.
		/// </summary>
		const string Store = @"<collaboration user=""me@example.com"" name=""Me"" number=""+49897221000"" server=""localhost"">
  <dialup country=""49"" city=""89"" trunk=""7221"" access="""" international=""00"" longdistance=""0""/>
  <status id=""available"" text=""Available"" available=""true""/>
  <own status=""available"" text=""""/>
  <contact id=""anna@example.com"" name=""Anna Berger"" number=""+49897221001"" status=""available""/>
  <user id=""dora@example.com"" name=""Dora Engel"" number=""+49897221004"" status=""available""/>
  <plugin name=""OutlookCalendarPlugin"">reminder=15</plugin>
  <plugin name=""OutlookFusionPlugin"">sync=on</plugin>
  <web feature=""RulesService.RulesConfiguration"" address=""http://uc.example.com""/>
  <web feature=""RulesService.RulesPort"" address=""8443""/>
</collaboration>";

		/// <summary>
		/// Start writes the store to this path, and the configuration test rewrites it to change
		/// the server's data while the server runs.
		/// </summary>
		static string StoreFile
		{
			get { return Path.GetFullPath(Path.Combine(Siemens.Runtime.Application.AppPath, "collaboration.xml")); }
		}

		/// <summary>
		/// A fresh SynchronizationContext posts callbacks to the thread pool; the store is written
		/// for every provider type, and each provider gets its own new temporary parameter file.
		/// </summary>
		static T Start<T>(string sStore) where T : Provider
		{
			Siemens.OptiClient.Runtime.Application.SyncContext = new SynchronizationContext();
			File.WriteAllText(StoreFile, sStore);
			PluginType type = PluginType.GetTypeFromFile(typeof(T).Assembly.Location, typeof(T).FullName);
			T provider = (T)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(Path.GetTempFileName())), type);
			provider.Start();
			return provider;
		}

		static void Stop(Provider provider)
		{
			// The provider is stopped before it is destroyed.
			provider.Stopp();
			PluginManager.ProviderPlugins.DestroyProvider(provider);
		}

		/// <summary>
		/// Talks to a new remote-control service while the stand-in server runs.
		/// </summary>
		static void WithServer(Action<Func<Request, Reply>, Caller> talk)
		{
			// Stop runs in finally, so the server goes away even when an assertion inside the test
			// fails.
			ServerProvider server = Start<ServerProvider>(Store);
			try
			{
				Talk(talk);
			}
			finally
			{
				Stop(server);
			}
		}

		static void Talk(Action<Func<Request, Reply>, Caller> talk)
		{
			// Shared by every ask in one Talk; Interlocked.Increment makes the ids 1, 2, 3 and so
			// on, each one unique.
			int correlationId = 0;
			// A new GUID in the pipe name gives every Talk its own pipe.
			RemoteControlServiceTests.Send("ProcTest" + Guid.NewGuid().ToString("N"), (client, caller) =>
			{
				talk(request =>
				{
					// The id is kept in a local copy so the wait matches this request's reply and
					// no other.
					int id = request.correlationId = Interlocked.Increment(ref correlationId);
					client.Write(RemoteControlServiceTests.ToXml(request));
					// Blocks until the caller holds a reply with this id, then returns that reply.
					RemoteControlServiceTests.WaitFor(() => caller.ReplyTo(id) != null);
					return caller.ReplyTo(id);
				}, caller);
			});
		}

		[Fact]
		public void ACreatedConferenceIsListedWithItsParticipantsUntilItIsDeleted()
		{
			WithServer((ask, caller) =>
			{
				CreateConferenceServletRequest create = new CreateConferenceServletRequest();
				create.conferenceData = new ConferenceData { title = "Weekly", creator = new UserInfo { userId = "me@example.com" }, participantCount = 2 };
				create.conferenceData.participants = new[]
				{
					new Participant { user = new UserInfo { userId = "anna@example.com", display = "Anna Berger" } },
					new Participant { user = new UserInfo { display = "Visitor" }, address = "0897221005", dialIn = true },
				};
				// The request lists two participants and a participantCount of 2.
				string id = Assert.IsType<CreateConferenceServletReply>(ask(create)).conferenceData.conferenceId;

				ConferenceData listed = Assert.IsType<GetAllConferencesReply>(ask(new GetAllConferencesRequest())).conferenceData.Single(c => c.conferenceId == id);
				Assert.Equal("Weekly", listed.title);
				Assert.Equal(ConferenceStateServlet.Scheduled, listed.state);
				// Three participants are listed: the creator with its own number comes first,
				// followed by the two that were given.
				Assert.Equal(3, listed.participantCount);
				// The contact's number comes from the server directory, and the dial-in number is
				// turned into international form.
				Assert.Equal(new[] { "+49897221000", "+49897221001", "+49897221005" }, listed.participants.Select(p => p.address));
				Assert.Equal(new[] { false, false, true }, listed.participants.Select(p => p.dialIn));
				// The first name is taken from the contact's display name.
				Assert.Equal("Anna", listed.participants[1].user.firstName);

				Assert.True(Assert.IsType<DeleteConferenceServletReply>(ask(new DeleteConferenceServletRequest { conferenceId = id })).result);
				Assert.DoesNotContain(((GetAllConferencesReply)ask(new GetAllConferencesRequest())).conferenceData, c => c.conferenceId == id);
			});
		}

		[Fact]
		public void AParticipantGivenByNumberAloneIsInTheCreatedConference()
		{
			WithServer((ask, caller) =>
			{
				CreateConferenceServletRequest create = new CreateConferenceServletRequest();
				create.conferenceData = new ConferenceData { title = "Call-in", creator = new UserInfo { userId = "me@example.com" }, participantCount = 1 };
				create.conferenceData.participants = new[] { new Participant { address = "0897221005", dialIn = true } };
				ConferenceData created = Assert.IsType<CreateConferenceServletReply>(ask(create)).conferenceData;
				// The local number given alone is stored in international form and keeps its
				// dial-in flag.
				Assert.Contains(created.participants, p => p.address == "+49897221005" && p.dialIn);
				Assert.True(Assert.IsType<DeleteConferenceServletReply>(ask(new DeleteConferenceServletRequest { conferenceId = created.conferenceId })).result);
			});
		}

		[Fact]
		public void AddContactPutsAUserOfTheServersDirectoryInTheContactListAndAnUnknownUserIsAnError()
		{
			WithServer((ask, caller) =>
			{
				// Every reply is checked to be an AddContactReply.
				Func<string, AddContactReply> add = userId => Assert.IsType<AddContactReply>(ask(new AddContactRequest { contact = new Contact { oscUserIdOfContact = userId } }));
				AddContactReply added = add("dora@example.com");
				Assert.Null(added.exceptionOccured);
				Assert.Equal("dora@example.com", added.contactId.contactId);
				// The new contact-list entry is found by its external id, and its Name holds the
				// last name.
				Assert.Equal("Engel", Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.GetItemByExternalId("dora@example.com").Name);

				AddContactReply unknown = add("nobody@example.com");
				// An unknown user gets no contact id and an exception whose type ends in
				// ContactDelegateException.
				Assert.Null(unknown.contactId);
				Assert.EndsWith("Contact.ContactDelegateException", unknown.exceptionOccured.type);
			});
		}

		[Fact]
		public void UserFlagsComeFromTheProfileAndTheSurveyNeedsItsSwitchToo()
		{
			// Only the profile provider runs here, and its parameters are set before the pipe is
			// opened.
			UserProfileServer.UserProfileProvider profiles = Start<UserProfileServer.UserProfileProvider>(Store);
			UserProfileServer.UserProfileParameters param = (UserProfileServer.UserProfileParameters)profiles.Parameter;
			param.Profiles = "PERM-SURVEY,PERM-SCREENSHARE";
			param.PreferredWayOutgoingCall = 2;
			param.WebClientVersion = "11.0.0";
			try
			{
				Talk((ask, caller) =>
				{
					// PreferredWayOutgoingCall = 2 makes the reply say that calls are made from
					// the softphone.
					Assert.True(Assert.IsType<GetMakeCallFromSoftphoneReply>(ask(new GetMakeCallFromSoftphoneRequest())).makeCallFromSoftphoneReply);
					// A web client version of 11.0.0 counts as version 11 or higher.
					Assert.True(Assert.IsType<GetIsUCV11Reply>(ask(new GetIsUCV11Request())).isUCV11OrHigher);
					// The profile has PERM-SURVEY, but the survey is not switched on.
					GetSurveyEnableReply survey = Assert.IsType<GetSurveyEnableReply>(ask(new GetSurveyEnableRequest()));
					Assert.Null(survey.exceptionOccured);
					Assert.False(survey.surveyEnableReply);
					// The parameter is read again on each request, so the change shows without a
					// restart.
					param.IsSurveyEnabled = true;
					Assert.True(Assert.IsType<GetSurveyEnableReply>(ask(new GetSurveyEnableRequest())).surveyEnableReply);

					// Call-out is allowed until UserCallOutAllowed is set to false.
					Assert.True(Assert.IsType<GetCallOutAllowedReply>(ask(new GetCallOutAllowedRequest())).calloutAllowed);
					param.UserCallOutAllowed = false;
					Assert.False(Assert.IsType<GetCallOutAllowedReply>(ask(new GetCallOutAllowedRequest())).calloutAllowed);
				});
			}
			finally
			{
				Stop(profiles);
			}
		}

		[Fact]
		public void PluginConfigurationIsPutAndGotByNameInAnyCaseAndEveryChangeIsAnnounced()
		{
			WithServer((ask, caller) =>
			{
				// Casts the reply directly, so a reply of the wrong type throws here.
				Func<string, GetODCConfigurationReply> get = name => (GetODCConfigurationReply)ask(new GetODCConfigurationRequest { pluginName = name });
				// A lower-case name finds the plug-in.
				Assert.Equal("reminder=15", get("outlookcalendarplugin").pluginConfiguration);

				// A name in upper case with padding spaces still matches, and the reply echoes the
				// name exactly as it was sent.
				PutODCConfigurationReply put = Assert.IsType<PutODCConfigurationReply>(ask(new PutODCConfigurationRequest { pluginName = " OUTLOOKCALENDARPLUGIN ", pluginConfiguration = "reminder=5" }));
				Assert.Equal(" OUTLOOKCALENDARPLUGIN ", put.pluginName);
				// The event carries the stored spelling of the name, marks itself as the answer to
				// a successful PUT, and has no configuration.
				Assert.Contains(caller.Events.OfType<ConfigurationEvent>(), e => e.pluginName == "OutlookCalendarPlugin" && e.replyingToPUT && e.putSucceeded && e.pluginConfiguration == null);
				Assert.Equal("reminder=5", get("OutlookCalendarPlugin").pluginConfiguration);
				// An unknown plug-in: the reply goes back without a name.
				Assert.Null(get("WordPlugin").pluginName);

				// A change on the server announces the configuration of both Outlook plug-ins.
				File.WriteAllText(StoreFile, Store.Replace("sync=on", "sync=off").Replace("reminder=15", "reminder=5"));
				// Rewriting the store changes the server's data; the announcements arrive
				// asynchronously, so the test waits for one of them.
				RemoteControlServiceTests.WaitFor(() => caller.Events.OfType<ConfigurationEvent>().Any(e => !e.replyingToPUT && e.pluginName == "OutlookFusionPlugin"));
				Assert.Contains(caller.Events.OfType<ConfigurationEvent>(), e => !e.replyingToPUT && e.pluginName == "OutlookFusionPlugin" && e.pluginConfiguration == "sync=off");
				Assert.Contains(caller.Events.OfType<ConfigurationEvent>(), e => !e.replyingToPUT && e.pluginName == "OutlookCalendarPlugin" && e.pluginConfiguration == "reminder=5");
			});
		}

		[Fact]
		public void DirectorySearchOpensTheServersPageInTheBrowser()
		{
			// A ViewManager on a MainForm is registered as IViewManager for the processors to open
			// views through; it is removed again in finally.
			using (MainForm mainForm = new MainForm())
			{
				Siemens.Platform.PluginModel.GetInstance().ServiceManager.AddService(typeof(IViewManager), new ViewManager(mainForm));
				// The browser is started before the server, so its service is there when the
				// request arrives.
				BrowserProvider browser = Start<BrowserProvider>(Store);
				try
				{
					WithServer((ask, caller) =>
					{
						Assert.Null(Assert.IsType<ShowDirectorySearchWindowReply>(ask(new ShowDirectorySearchWindowRequest())).exceptionOccured);
						// Waits until exactly one address has been opened.
						RemoteControlServiceTests.WaitFor(() => browser.Browser.Opened.Count == 1);
						string sUri = browser.Browser.Opened[0];
						// The address joins the configured web address and port with the portal
						// path; the language value at the end can vary.
						Assert.StartsWith("http://uc.example.com:8443/tweb/portal/req?directorySearch&var=dcmode:on&language=", sUri);
						Assert.Contains("extendedid=Siemens.OptiClient.RemoteControlAdapter.DirectorySearch", sUri);
					});
				}
				finally
				{
					Stop(browser);
					Siemens.Platform.PluginModel.GetInstance().ServiceManager.RemoveService(typeof(IViewManager));
				}
			}
		}

		[Fact]
		public void TheExtendedViewIsOneWindowThatShowsEachTabAskedForUntilItIsHidden()
		{
			using (MainForm mainForm = new MainForm())
			{
				ViewManager viewManager = new ViewManager(mainForm);
				Siemens.Platform.PluginModel.GetInstance().ServiceManager.AddService(typeof(IViewManager), viewManager);
				ServerProvider server = Start<ServerProvider>(Store);
				try
				{
					// Uses Send directly instead of Talk, because the reply is only produced while
					// this thread pumps messages.
					RemoteControlServiceTests.Send("ProcTest" + Guid.NewGuid().ToString("N"), (client, caller) =>
					{
						client.Write(RemoteControlServiceTests.ToXml(new ShowExtendedViewWindowRequest { correlationId = 1, tabname = "contacts" }));
						// The window is made on the main window's thread, this one.
						for (DateTime end = DateTime.Now.AddSeconds(15); caller.ReplyTo(1) == null && DateTime.Now < end; Thread.Sleep(10))
							System.Windows.Forms.Application.DoEvents();
						ShowExtendedViewWindowReply contacts = Assert.IsType<ShowExtendedViewWindowReply>(caller.ReplyTo(1));
						Assert.Null(contacts.exceptionOccured);
						// The handle in the reply maps back to a Form in this process.
						System.Windows.Forms.Form window = (System.Windows.Forms.Form)System.Windows.Forms.Control.FromHandle(new IntPtr(contacts.windowHandle));
						Assert.True(window.Visible);
						Assert.Equal(window.Text, contacts.windowTitle);
						// The tab name is appended to the portal request address.
						Assert.Contains(Descendants(window), c => c.Text == "http://uc.example.com:8443/tweb/portal/req?contacts");

						// A second tab reuses the same window: the handle stays the same and the
						// new address is shown.
						viewManager.CreateExternalCallControl("contactsCreateGroup&7");
						Assert.Equal(contacts.windowHandle, viewManager.ExternalAppCallControlWindowHandle.ToInt64());
						Assert.Contains(Descendants(window), c => c.Text == "http://uc.example.com:8443/tweb/portal/req?contactsCreateGroup&7");

						// Hiding makes the window invisible and clears the shown state.
						viewManager.HideExtendedView();
						Assert.False(window.Visible);
						Assert.False(viewManager.IsExtendedViewShown());
					});
				}
				finally
				{
					Stop(server);
					Siemens.Platform.PluginModel.GetInstance().ServiceManager.RemoveService(typeof(IViewManager));
				}
			}
		}

		/// <summary>
		/// Yields every control below the given one, each parent before its children.
		/// </summary>
		static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
		{
			foreach (System.Windows.Forms.Control child in control.Controls)
			{
				yield return child;
				foreach (System.Windows.Forms.Control descendant in Descendants(child))
					yield return descendant;
			}
		}

		[Fact]
		public void WithoutTheServersServicesEveryRequestStillGetsItsReply()
		{
			// No server is started, so the server's services are missing.
			Talk((ask, caller) =>
			{
				GetCallOutAllowedReply user = Assert.IsType<GetCallOutAllowedReply>(ask(new GetCallOutAllowedRequest()));
				// The user lookup fails with the user delegate's exception type, yet a reply still
				// comes back.
				Assert.Equal("Siemens.UCSolutions.Sdk.Osc.Delegates.User.UserDelegateException", user.exceptionOccured.type);
				// Conferences come back null, and the configuration reply comes back without a
				// name.
				Assert.Null(Assert.IsType<GetAllConferencesReply>(ask(new GetAllConferencesRequest())).conferenceData);
				Assert.Null(Assert.IsType<GetODCConfigurationReply>(ask(new GetODCConfigurationRequest { pluginName = "OutlookCalendarPlugin" })).pluginName);
			});
		}

		/// <summary>
		/// A contact lookup while the server has no contact service for the user: the lookup ends
		/// without a reply instead of asking for the service again for ever.
		/// </summary>
		[Fact]
		public void AContactLookupWithoutTheContactServiceEndsWithoutAReply()
		{
			// Calls the contact management directly, without the pipe.
			Service.ContactManagement contacts = new Service.ContactManagement();
			Siemens.Symphonia.Services.ContactWebService.FindContactByEMailAddressReply reply = new Siemens.Symphonia.Services.ContactWebService.FindContactByEMailAddressReply();
			// Runs on a background thread, so a lookup that never ends cannot keep the test
			// process alive.
			Thread lookup = new Thread(() => reply = contacts.findContactByEmail("anna@example.com", 10, null));
			lookup.IsBackground = true;
			lookup.Start();
			Assert.True(lookup.Join(TimeSpan.FromSeconds(30)), "the lookup still runs after 30 s");
			// The lookup ends with a null reply.
			Assert.Null(reply);
		}
	}
}
