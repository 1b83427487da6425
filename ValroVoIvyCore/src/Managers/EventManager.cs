/*
 * Relays connection and device notifications from two sources to subscribers through one shared
 * instance: the ConnectionEvent of an IAppCore object and the Ivy factory's event manager. The
 * constructor hooks both sources. AppCore_OnConnection maps a connection outcome to a connect,
 * disconnect or failure event carrying a localized message. OnIvyCoreEvent dispatches first by
 * event category, then by the code inside that category. Both handlers set the current thread's UI
 * culture from IvyCore.Culture before raising anything, and every public event only forwards add
 * and remove to a private backing event that the handlers raise after a null check.
 */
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
	internal class EventManager
	{
		/// <summary>
		/// The parameterless constructor has no access modifier and so is private, which makes this
		/// field the only instance; creating it subscribes both handlers, so events start flowing
		/// once the type is first used.
		/// </summary>
		public static readonly EventManager Instance = new EventManager();

		/// <summary>
		/// Created and subscribed in the constructor; assigning another object through the setter
		/// does not move the ConnectionEvent subscription, which stays on the object created there.
		/// </summary>
		public IAppCore AppCore { get; set; }

		private readonly ILog logger = Logger.GetLogger;

		/// <summary>
		/// The backing events are private, so only the two dispatch methods in this class can raise
		/// them; outside code reaches them through the public add/remove wrappers below.
		/// </summary>
		private event IvyCoreEvent IvyCoreConectEvent;

		private event IvyCoreEvent AppCoreConectEvent;

		private event IvyCoreEvent AppCoreDisconectEvent;

		private event IvyCoreEvent SourceListUpdatedEvent;

		private event IvyCoreEvent ChannelListUpdatedEvent;

		private event IvyCoreEvent ViewStopEvent;

		private event IvyCoreEvent MBRDeviceListChangedEvent;

		private event IvyCoreEvent ScheduleListUpdatedEvent;

		/// <summary>
		/// Raised only when a TV_CONNECTED subscriber throws, whereas AppCoreConectException is
		/// raised for the AppCore failure kinds.
		/// </summary>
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

		/// <summary>
		/// This event and PlayerErrorEvent pass an ExceptionCategory derived from the error code
		/// that arrived with the event, instead of taking no arguments.
		/// </summary>
		private event IvyCoreEventWithParam AVOffFailedEvent;

		private event IvyCoreEvent AVOffChangedOKEvent;

		private event IvyCoreEvent RestartPlayerEvent;

		private event IvyCoreEventWithParam PlayerErrorEvent;

		private event IvyCoreEvent PlayerNoViewEvent;

		private event IvyCoreEvent PlayerViewVideoEvent;

		public delegate void IvyCoreEvent();

		public delegate void IvyCoreEventWithParam(ExceptionCategory category);

		/// <summary>
		/// Adding the same handler twice makes it run twice per raise, and each remove takes off
		/// one occurrence, as with any multicast delegate.
		/// </summary>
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

		/// <summary>
		/// Despite the public name, this is raised only from the TV_CONNECTED branch of
		/// OnIvyCoreEvent, when a subscriber there throws.
		/// </summary>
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
		/// An explicit static constructor keeps the type from being marked beforefieldinit, so
		/// Instance is built on first access to the type rather than at an earlier point chosen by
		/// the runtime.
		/// </summary>
		static EventManager()
		{
		}

		EventManager()
		{
			// AppCore must exist before its ConnectionEvent can be subscribed on the next line.
			AppCore = new IAppCore();
			AppCore.ConnectionEvent += AppCore_OnConnection;
			ICIvyManager.GetIvyFactory().GetEventManager().SubscribeEvents(OnIvyCoreEvent);
		}

		/// <summary>
		/// Runs only when the object is collected, and the static Instance field keeps it reachable
		/// while the type is loaded; it reverses both constructor subscriptions and then clears the
		/// handlers held by the factory's event manager.
		/// </summary>
		~EventManager()
		{
			AppCore.ConnectionEvent -= AppCore_OnConnection;
			ICIvyManager.GetIvyFactory().GetEventManager().UnSubscribeEvents(OnIvyCoreEvent);
			ICIvyManager.GetIvyFactory().GetEventManager().ClearEventHandlers();
		}

		internal void AppCore_OnConnection(object sender, ConnectionEventArgs args)
		{
			// Set before the switch so that Resources strings read on this thread, such as the
			// failure messages below, and any subscriber code use the configured culture.
			SetCulture(IvyCore.Culture);
			// Connection types not listed here raise nothing.
			switch (args.EventType)
			{
				case ConnectionEventType.DISCONNECT:
					// With no subscribers the backing event is null, so each raise is guarded; the
					// same pattern repeats for every event in both handlers.
					if (AppCoreDisconectEvent != null)
						AppCoreDisconectEvent();
					break;
				case ConnectionEventType.CONNECT_SUCCESS:
					if (AppCoreConectEvent != null)
						AppCoreConectEvent();
					break;
				// The four failure kinds share one event and differ only in the localized message;
				// UNDEFINED reports the generic undefined-connection text.
				case ConnectionEventType.AUTH_FAIL:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_TV_SID_AUTHENTIFICATION_IS_FAILED));
					break;
				case ConnectionEventType.AUTH_DENY:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_YOUR_TV_DIDNOT_ACCEPT_THE_CONNECTION));
					break;
				case ConnectionEventType.CONNECT_FAIL:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.COM_NETWORK_CONNECTION_FAILED));
					break;
				case ConnectionEventType.UNDEFINED:
					if (AppCoreConectException != null)
						AppCoreConectException(this, new ConnectionFailEventArgs(Resources.UndefinedConnection));
					break;
			}
		}

		internal void OnIvyCoreEvent(IvyEvent e)
		{
			SetCulture(IvyCore.Culture);

			// e.ivyEvent is a raw code whose meaning depends on the category, so each branch casts
			// it to that category's enum before switching on it.
			switch (e.type)
			{
				case IvyEvents.EventsCategory.EVENT_IVY_SET_ACTION_RESULT:
					// Every set-action result raises MainConfigUpdate first, including results
					// that match neither case below.
					if (MainConfigUpdateEvent != null)
						MainConfigUpdateEvent();

					switch ((IvyEvents.SetActions)e.ivyEvent)
					{
						case IvyEvents.SetActions.SET_AVOFF_SUCCESS:
							if (AVOffSuccessEvent != null)
								AVOffSuccessEvent();
							break;
						case IvyEvents.SetActions.SET_AVOFF_FAILED:
							if (AVOffFailedEvent != null)
								AVOffFailedEvent(IvyCoreException.CreateCategory((IVY_ERROR_CODES)e.ivyError));
							break;
					}
					break;

				case IvyEvents.EventsCategory.EVENT_IVY_TV_CONNECTION:
					switch ((IvyEvents.TVConnection)e.ivyEvent)
					{
						case IvyEvents.TVConnection.TV_CONNECTED:
						{
							// A subscriber exception stops the remaining handlers in the
							// invocation list; it is logged and reported through
							// TVConectionException with the network-failure message instead of
							// propagating to the caller.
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
						case IvyEvents.TVConnection.TV_DISCONNECTED:
							// Raises the same disconnect event as the AppCore DISCONNECT case, so
							// subscribers cannot tell which source reported it.
							if (AppCoreDisconectEvent != null)
								AppCoreDisconectEvent();
							break;
						// An update of the TV's action cache means the device data changed.
						case IvyEvents.TVConnection.TV_ACTION_CACHE_UPDATE:
							if (IvyCoreDeviceUpdatedEvent != null)
								IvyCoreDeviceUpdatedEvent();
							break;
					}
					break;

				case IvyEvents.EventsCategory.EVENT_IVY_TVVIEW:
					switch ((IvyEvents.TVView)e.ivyEvent)
					{
						case IvyEvents.TVView.SOURCE_LIST_UPDATED:
							// A source list change also refreshes the main configuration, and that
							// event is raised before SourceListUpdated.
							if (MainConfigUpdateEvent != null)
								MainConfigUpdateEvent();

							if (SourceListUpdatedEvent != null)
								SourceListUpdatedEvent();
							break;
						case IvyEvents.TVView.CHANNEL_LIST_UPDATED:
							// Channel and schedule updates each raise both events, but in opposite
							// order: here the channel event comes first, while for
							// SCHEDULE_LIST_UPDATED the schedule event comes first.
							if (ChannelListUpdatedEvent != null)
								ChannelListUpdatedEvent();

							if (ScheduleListUpdatedEvent != null)
								ScheduleListUpdatedEvent();
							break;
						case IvyEvents.TVView.SCHEDULE_LIST_UPDATED:
							if (ScheduleListUpdatedEvent != null)
								ScheduleListUpdatedEvent();

							if (ChannelListUpdatedEvent != null)
								ChannelListUpdatedEvent();
							break;
						// Channel or source changes on the main TV collapse into MainConfigUpdate,
						// and the matching changes on the second TV into SecondConfigUpdate.
						case IvyEvents.TVView.MAINTV_CHANNEL_CHANGED:
						case IvyEvents.TVView.MAINTV_SOURCE_CHANGED:
							if (MainConfigUpdateEvent != null)
								MainConfigUpdateEvent();
							break;
						case IvyEvents.TVView.SECONDTV_CHANNEL_CHANGED:
						case IvyEvents.TVView.SECONDTV_SOURCE_CHANGED:
							if (SecondConfigUpdateEvent != null)
								SecondConfigUpdateEvent();
							break;
						case IvyEvents.TVView.HTS_AUDIO_EFFECT_CHANGED:
							if (HtsAudioEffectChangedEvent != null)
								HtsAudioEffectChangedEvent();
							break;
						case IvyEvents.TVView.HTS_SPEAKER_DISTANCE_CHANGED:
							if (HtsSpeakerDistanceChangedEvent != null)
								HtsSpeakerDistanceChangedEvent();
							break;
						case IvyEvents.TVView.HTS_SPEAKER_LEVEL_CHANGED:
							if (HtsSpeakerLevelChangedEvent != null)
								HtsSpeakerLevelChangedEvent();
							break;
						case IvyEvents.TVView.HTS_SPEAKER_LAYOUT_CHANGED:
							if (HtsSpeakerLayoutChangedEvent != null)
								HtsSpeakerLayoutChangedEvent();
							break;
						case IvyEvents.TVView.VIEW_STOPPED_DISCONNECT_SOURCE:
							if (ViewStopEvent != null)
								ViewStopEvent();
							break;
						case IvyEvents.TVView.VIEW_DISCONNECT_PRIORITY:
							if (ViewDisconectPriorityEvent != null)
								ViewDisconectPriorityEvent();
							break;
						case IvyEvents.TVView.MBR_DEVICE_LIST_CHANGED:
							if (MBRDeviceListChangedEvent != null)
								MBRDeviceListChangedEvent();
							break;
						case IvyEvents.TVView.RECORD_CHANNEL_CHANGED:
							if (RecordingChannelChangedEvent != null)
								RecordingChannelChangedEvent();
							break;
					}
					break;
				case IvyEvents.EventsCategory.EVENT_IVY_PLAYER:
					switch ((IvyEvents.Player)e.ivyEvent)
					{
						// A general player error means the player went away, and asks subscribers
						// to restart it.
						case IvyEvents.Player.PLAY_GENERAL_ERROR:
							if (RestartPlayerEvent != null)
								RestartPlayerEvent();
							break;
						case IvyEvents.Player.PLAY_MEDIA_INVALID:
							// The error code is read as a Player_Invalid value; an
							// IvyCoreException is built from it only to obtain its Category and is
							// never thrown, and it is built only when there are subscribers.
							var playerError = (IvyEvents.Player_Invalid)e.ivyError;
							if (PlayerErrorEvent != null)
								PlayerErrorEvent(new IvyCoreException(playerError).Category);
							break;
						case IvyEvents.Player.PLAY_MEDIA_AUDIO_ONLY:
							// Audio-only media means there is no picture to show, which is
							// reported as PlayerNoView.
							if (PlayerNoViewEvent != null)
								PlayerNoViewEvent();
							break;
						case IvyEvents.Player.PLAY_MEDIA_VIDEO_ONLY:
						// Video with sound counts as viewable output, the same as video alone.
						case IvyEvents.Player.PLAY_MEDIA_AUDIO_VIDEO:
							if (PlayerViewVideoEvent != null)
								PlayerViewVideoEvent();
							break;
					}
					break;
			}
		}

		private void SetCulture(string culture)
		{
			// The culture applies only to the calling thread; an unknown culture name makes the
			// CultureInfo constructor throw, and a null name throws ArgumentNullException, either
			// way before the handler raises any event.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
		}
	}
}
