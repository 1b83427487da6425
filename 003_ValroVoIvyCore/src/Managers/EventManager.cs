using System;
using IvyCoreBridge;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;
using log4net;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Properties;
using IVY_ERROR_CODES = IvyCoreBridge.IVY_ERROR_CODES;

namespace ValroVo.IvyCore.Managers
{
	/// <summary>
	/// Singleton that turns bridge notifications and app-core connection results into parameterless
	/// or category-carrying events for the UI; every raise checks for null first, so an event with
	/// no subscribers is silently dropped.
	/// </summary>
	internal class EventManager
	{
		/// <summary>
		/// Created on first use of the type; the constructor subscribes to the bridge, so merely
		/// touching Instance starts event delivery.
		/// </summary>
		public static readonly EventManager Instance = new EventManager();

		public IAppCore AppCore { get; set; }

		private readonly ILog logger = Logger.GetLogger;

		private event IvyCoreEvent IvyCoreConectEvent;

		private event IvyCoreEvent AppCoreConectEvent;

		private event IvyCoreEvent AppCoreDisconectEvent;

		private event IvyCoreEvent SourceListUpdatedEvent;

		private event IvyCoreEvent ChannelListUpdatedEvent;

		private event IvyCoreEvent ViewStopEvent;

		private event IvyCoreEvent MBRDeviceListChangedEvent;

		private event IvyCoreEvent ScheduleListUpdatedEvent;

		private event EventHandler<ConnectionFailEventArgs> ConectionException;

		private event EventHandler<ConnectionFailEventArgs> AppCoreConectException;

		private event IvyCoreEvent IvyCoreDeviceUpdatedEvent;

		private event IvyCoreEvent SecondConfigUpdateEvent;

		private event IvyCoreEvent MainConfigUpdateEvent;

		private event IvyCoreEvent HtsAudioEffectChangedEvent;

		private event IvyCoreEvent HtsSpeakerDistanceChangedEvent;

		private event IvyCoreEvent HtsSpeakerLevelChangedEvent;

		private event IvyCoreEvent HtsSpeakerLayoutChangedEvent;

		private event IvyCoreEvent ViewDisconectPriorityEvent;

		private event IvyCoreEvent RecordingChannelChangedEvent;

		private event IvyCoreEvent AVOffSuccessEvent;

		private event IvyCoreEventWithParam AVOffFailedEvent;

		private event IvyCoreEvent AVOffChangedOKEvent;

		private event IvyCoreEvent RestartPlayerEvent;

		private event IvyCoreEventWithParam PlayerErrorEvent;

		private event IvyCoreEvent PlayerNoViewEvent;

		private event IvyCoreEvent PlayerViewVideoEvent;

		public delegate void IvyCoreEvent();

		public delegate void IvyCoreEventWithParam(ExceptionCategory category);

		public event IvyCoreEvent IvyCoreDeviceConnected
		{
			add { IvyCoreConectEvent += value; }
			remove { IvyCoreConectEvent -= value; }
		}

		public event IvyCoreEvent AppCoreDeviceConnected
		{
			add { AppCoreConectEvent += value; }
			remove { AppCoreConectEvent -= value; }
		}

		public event IvyCoreEvent AppCoreDeviceDisconected
		{
			add { AppCoreDisconectEvent += value; }
			remove { AppCoreDisconectEvent -= value; }
		}

		public event IvyCoreEvent SourceListUpdated
		{
			add { SourceListUpdatedEvent += value; }
			remove { SourceListUpdatedEvent -= value; }
		}

		public event IvyCoreEvent ChannelListUpdated
		{
			add { ChannelListUpdatedEvent += value; }
			remove { ChannelListUpdatedEvent -= value; }
		}

		public event IvyCoreEvent ViewStoppedDisconnectSource
		{
			add { ViewStopEvent += value; }
			remove { ViewStopEvent -= value; }
		}

		public event IvyCoreEvent MBRDeviceListChanged
		{
			add { MBRDeviceListChangedEvent += value; }
			remove { MBRDeviceListChangedEvent -= value; }
		}

		public event IvyCoreEvent ScheduleListUpdated
		{
			add { ScheduleListUpdatedEvent += value; }
			remove { ScheduleListUpdatedEvent -= value; }
		}

		public event EventHandler<ConnectionFailEventArgs> TVConectionException
		{
			add { ConectionException += value; }
			remove { ConectionException -= value; }
		}

		public event EventHandler<ConnectionFailEventArgs> AppCoreDeviceConnectFail
		{
			add { AppCoreConectException += value; }
			remove { AppCoreConectException -= value; }
		}

		public event IvyCoreEvent IvyCoreDeviceUpdated
		{
			add { IvyCoreDeviceUpdatedEvent += value; }
			remove { IvyCoreDeviceUpdatedEvent -= value; }
		}

		public event IvyCoreEvent SecondConfigUpdate
		{
			add { SecondConfigUpdateEvent += value; }
			remove { SecondConfigUpdateEvent -= value; }
		}

		public event IvyCoreEvent MainConfigUpdate
		{
			add { MainConfigUpdateEvent += value; }
			remove { MainConfigUpdateEvent -= value; }
		}

		public event IvyCoreEvent HtsAudioEffectChanged
		{
			add { HtsAudioEffectChangedEvent += value; }
			remove { HtsAudioEffectChangedEvent -= value; }
		}

		public event IvyCoreEvent HtsSpeakerDistanceChanged
		{
			add { HtsSpeakerDistanceChangedEvent += value; }
			remove { HtsSpeakerDistanceChangedEvent -= value; }
		}

		public event IvyCoreEvent HtsSpeakerLevelChanged
		{
			add { HtsSpeakerLevelChangedEvent += value; }
			remove { HtsSpeakerLevelChangedEvent -= value; }
		}

		public event IvyCoreEvent HtsSpeakerLayoutChanged
		{
			add { HtsSpeakerLayoutChangedEvent += value; }
			remove { HtsSpeakerLayoutChangedEvent -= value; }
		}

		public event IvyCoreEvent ViewDisconnectPriority
		{
			add { ViewDisconectPriorityEvent += value; }
			remove { ViewDisconectPriorityEvent -= value; }
		}

		public event IvyCoreEvent RecordChannelChanged
		{
			add { RecordingChannelChangedEvent += value; }
			remove { RecordingChannelChangedEvent -= value; }
		}

		public event IvyCoreEvent AVOffSuccess
		{
			add { AVOffSuccessEvent += value; }
			remove { AVOffSuccessEvent -= value; }
		}

		public event IvyCoreEventWithParam AVOffFailed
		{
			add { AVOffFailedEvent += value; }
			remove { AVOffFailedEvent -= value; }
		}

		public event IvyCoreEvent AVOffChangedOK
		{
			add { AVOffChangedOKEvent += value; }
			remove { AVOffChangedOKEvent -= value; }
		}

		public event IvyCoreEvent RestartPlayer
		{
			add { RestartPlayerEvent += value; }
			remove { RestartPlayerEvent -= value; }
		}

		public event IvyCoreEventWithParam PlayerError
		{
			add { PlayerErrorEvent += value; }
			remove { PlayerErrorEvent -= value; }
		}

		public event IvyCoreEvent PlayerNoView
		{
			add { PlayerNoViewEvent += value; }
			remove { PlayerNoViewEvent -= value; }
		}

		public event IvyCoreEvent PlayerViewVideo
		{
			add { PlayerViewVideoEvent += value; }
			remove { PlayerViewVideoEvent -= value; }
		}

		/// <summary>
		/// An explicit static constructor stops the type from being marked beforefieldinit, so
		/// Instance is built on first access to the class rather than at an earlier point the
		/// runtime might pick.
		/// </summary>
		static EventManager()
		{
		}

		EventManager()
		{
			AppCore = new IAppCore();
			AppCore.ConnectionEvent += AppCore_OnConnection;
			// OnIvyCoreEvent is registered once here; the subscription lives as long as this
			// single instance.
			ICIvyManager.GetIvyFactory().GetEventManager().SubscribeEvents(OnIvyCoreEvent);
		}

		~EventManager()
		{
			// Runs only when the finalizer thread collects the instance, which for a static
			// singleton is normally at process shutdown, and it also clears every handler on the
			// shared bridge event manager, not just this one.
			AppCore.ConnectionEvent -= AppCore_OnConnection;
			ICIvyManager.GetIvyFactory().GetEventManager().UnSubscribeEvents(OnIvyCoreEvent);
			ICIvyManager.GetIvyFactory().GetEventManager().ClearEventHandlers();
		}

		internal void AppCore_OnConnection(object sender, ConnectionEventArgs args)
		{
			// Handlers may build text from Resources on this callback thread, so the UI culture is
			// set first; otherwise messages would follow the thread's default language rather than
			// the app's.
			SetCulture(IvyCore.Culture);
			switch (args.EventType)
			{
				case ConnectionEventType.Disconnected:
					if (AppCoreDisconectEvent != null)
						AppCoreDisconectEvent();
					break;
				case ConnectionEventType.Connected:
					if (AppCoreConectEvent != null)
						AppCoreConectEvent();
					break;
				// The four failure kinds share one event and differ only in the localized message;
				// Timeout reports the generic undefined-connection text.
				case ConnectionEventType.AuthenticationFailed:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_TV_SID_AUTHENTIFICATION_IS_FAILED));
					break;
				case ConnectionEventType.Refused:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_YOUR_TV_DIDNOT_ACCEPT_THE_CONNECTION));
					break;
				case ConnectionEventType.ConnFail:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
					break;
				case ConnectionEventType.Timeout:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.UndefinedConnection));
					break;
			}
		}

		internal void OnIvyCoreEvent(IvyEvent e)
		{
			// Same reason as in AppCore_OnConnection: resource strings raised below must use the
			// app's display language.
			SetCulture(IvyCore.Culture);

			switch (e.type)
			{
				case IvyEvents.EventsCategory.SetActions:
					// Every SetActions event refreshes the main config first, before the AV-off
					// result is reported, and even for action types not handled below.
					if (MainConfigUpdateEvent != null)
						MainConfigUpdateEvent();

					switch ((IvyEvents.SetActions)e.ivyEvent)
					{
						case IvyEvents.SetActions.AVOffSuccess:
							if (AVOffSuccessEvent != null)
								AVOffSuccessEvent();
							break;
						case IvyEvents.SetActions.AVOffFailed:
							if (AVOffFailedEvent != null)
								AVOffFailedEvent(IvyCoreException.CreateCategory((IVY_ERROR_CODES)e.ivyError));
							break;
					}
					break;

				case IvyEvents.EventsCategory.TVConnection:
					switch ((IvyEvents.TVConnection)e.ivyEvent)
					{
						case IvyEvents.TVConnection.Connected:
						{
							// A subscriber throwing while handling the connect is logged and
							// turned into a TV connection failure with the network-failed message,
							// so the exception does not reach the bridge callback.
							try
							{
								if (IvyCoreConectEvent != null)
									IvyCoreConectEvent();
							}
							catch (Exception ex)
							{
								logger.Error(ex.Message, ex);
								if (ConectionException != null)
									ConectionException(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
							}
							break;
						}
						// A bridge disconnect and a bridge connection failure both raise the same
						// app-core disconnected event, so subscribers cannot tell them apart.
						case IvyEvents.TVConnection.Disconnected:
							if (AppCoreDisconectEvent != null)
								AppCoreDisconectEvent();
							break;
						case IvyEvents.TVConnection.ConnFail:
							if (AppCoreDisconectEvent != null)
								AppCoreDisconectEvent();
							break;
						// Completed and updated components both mean the device data changed and
						// map to one event.
						case IvyEvents.TVConnection.ComponentCompleted:
							if (IvyCoreDeviceUpdatedEvent != null)
								IvyCoreDeviceUpdatedEvent();
							break;
						case IvyEvents.TVConnection.ComponentUpdated:
							if (IvyCoreDeviceUpdatedEvent != null)
								IvyCoreDeviceUpdatedEvent();
							break;
					}
					break;

				case IvyEvents.EventsCategory.TVView:
					switch ((IvyEvents.TVView)e.ivyEvent)
					{
						case IvyEvents.TVView.SourceListUpdated:
							// A source list change can alter the main config, so that refresh is
							// raised before the source list event.
							if (MainConfigUpdateEvent != null)
								MainConfigUpdateEvent();

							if (SourceListUpdatedEvent != null)
								SourceListUpdatedEvent();
							break;
						// Channel and schedule lists are raised together in both cases; only the
						// order differs, with the list named by the event going first.
						case IvyEvents.TVView.ChannelListUpdated:
							if (ChannelListUpdatedEvent != null)
								ChannelListUpdatedEvent();

							if (ScheduleListUpdatedEvent != null)
								ScheduleListUpdatedEvent();
							break;
						case IvyEvents.TVView.ScheduleListUpdated:
							if (ScheduleListUpdatedEvent != null)
								ScheduleListUpdatedEvent();

							if (ChannelListUpdatedEvent != null)
								ChannelListUpdatedEvent();
							break;
						case IvyEvents.TVView.MainConfigUpdated:
						case IvyEvents.TVView.MainConfigChanged:
							if (MainConfigUpdateEvent != null)
								MainConfigUpdateEvent();
							break;
						case IvyEvents.TVView.SecondConfigUpdated:
						case IvyEvents.TVView.SecondConfigChanged:
							if (SecondConfigUpdateEvent != null)
								SecondConfigUpdateEvent();
							break;
						// Audio-mode and volume changes are folded into the general second-config
						// refresh rather than events of their own.
						case IvyEvents.TVView.SecondConfigAudioModeUpdated:
						case IvyEvents.TVView.SecondConfigAudioModeChanged:
							if (SecondConfigUpdateEvent != null)
								SecondConfigUpdateEvent();
							break;
						case IvyEvents.TVView.SecondConfigVolumeUpdated:
						case IvyEvents.TVView.SecondConfigVolumeChanged:
							if (SecondConfigUpdateEvent != null)
								SecondConfigUpdateEvent();
							break;
						// A video-option update is reported as an HTS audio-effect change.
						case IvyEvents.TVView.SecondConfigVideoOptionUpdated:
							if (HtsAudioEffectChangedEvent != null)
								HtsAudioEffectChangedEvent();
							break;
						case IvyEvents.TVView.SecondConfigHtsDistanceUpdated:
							if (HtsSpeakerDistanceChangedEvent != null)
								HtsSpeakerDistanceChangedEvent();
							break;
						case IvyEvents.TVView.SecondConfigHtsLevelUpdated:
							if (HtsSpeakerLevelChangedEvent != null)
								HtsSpeakerLevelChangedEvent();
							break;
						case IvyEvents.TVView.SecondConfigHtsLayoutUpdated:
							if (HtsSpeakerLayoutChangedEvent != null)
								HtsSpeakerLayoutChangedEvent();
							break;
						case IvyEvents.TVView.VideoStoppedDicsonnect:
							if (ViewStopEvent != null)
								ViewStopEvent();
							break;
						case IvyEvents.TVView.ViewFailDisconnectPriority:
							if (ViewDisconectPriorityEvent != null)
								ViewDisconectPriorityEvent();
							break;
						case IvyEvents.TVView.MBRDeviceListChangedOK:
							if (MBRDeviceListChangedEvent != null)
								MBRDeviceListChangedEvent();
							break;
						case IvyEvents.TVView.RecordingChannelChanged:
							if (RecordingChannelChangedEvent != null)
								RecordingChannelChangedEvent();
							break;
					}
					break;
				case IvyEvents.EventsCategory.Player:
					switch ((IvyEvents.Player)e.ivyEvent)
					{
						// Any way the player goes away, whether killed, exiting or crashing, asks
						// subscribers to restart it.
						case IvyEvents.Player.KillPlayer:
						case IvyEvents.Player.Exit:
						case IvyEvents.Player.PlayerCrash:
							if (RestartPlayerEvent != null)
								RestartPlayerEvent();
							break;
						case IvyEvents.Player.PlayerError:
							// For player errors the error field is read as a Player_Invalid value,
							// not as an IVY_ERROR_CODES value as in the AV-off case, and it is
							// mapped to a category through a new IvyCoreException.
							var call = (IvyEvents.Player_Invalid)e.ivyError;
							if (PlayerErrorEvent != null)
								PlayerErrorEvent(new IvyCoreException(call).Category);
							break;
						case IvyEvents.Player.PlayerNoViewVideo:
							if (PlayerNoViewEvent != null)
								PlayerNoViewEvent();
							break;
						case IvyEvents.Player.PlayerViewVideo:
						// Sound-only playback counts as viewable output, the same as video.
						case IvyEvents.Player.PlayerViewSound:
							if (PlayerViewVideoEvent != null)
								PlayerViewVideoEvent();
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Throws CultureNotFoundException for an unknown culture name, and does so before any
		/// event is raised, so a bad IvyCore.Culture suppresses every notification.
		/// </summary>
		private void SetCulture(string culture)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
		}
	}
}
