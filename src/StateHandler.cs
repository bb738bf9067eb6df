/*
 * Holds the updater's current and previous state and turns each updater event into a transition
 * before passing it to subscribers. DoEvent goes to OnRaiseUpdaterEvent, which runs Next; Next may
 * call DoStateChange, which raises EVENT_STATE_CHANGE through the same path, where Next ignores
 * it, so the nesting stops there. Subscribers therefore see EVENT_STATE_CHANGE before the event
 * that caused it, and progress events skip the state machine.
 */
namespace DeviceUpdater
{
	using System;

	public class StateHandler 
	{
		private eState currState;
		private eState prevState;

		#region State
		void DoStateChange(eState newState)
		{
			prevState = currState;
			currState = newState;

			// send event state changed
			DoEvent(eEvent.EVENT_STATE_CHANGE);
		}

		/// <summary>
		/// Events with no case here leave both state fields unchanged and just return the current
		/// state.
		/// </summary>
		eState Next(eEvent evt)
		{
			switch (evt)
			{
				case eEvent.EVENT_UPDATER_START:
				case eEvent.EVENT_BOOTLOADER_DETECT:	// device into BL
					DoStateChange(eState.STATE_WAITING_DEVICE);
					break;
				case eEvent.EVENT_BOOTLOADER_SWITCH_START:
					DoStateChange(eState.STATE_WAITING_BOOTLOADER);
					break;
				case eEvent.EVENT_DEVICE_REMOVE:
				case eEvent.EVENT_BOOTLOADER_REMOVE:
					// A removal during processing, erasing or downloading fails the update;
					// otherwise it returns to waiting, so EVENT_DEVICE_REMOVE in
					// STATE_ERASING_FLASH gives STATE_FAILED but in STATE_WAITING_USER_START gives
					// STATE_WAITING_DEVICE.
					DoStateChange((currState == eState.STATE_PROCESSING_DATA) ||
						(currState == eState.STATE_ERASING_FLASH) ||
						(currState == eState.STATE_DOWNLOADING_DATA) ?
						eState.STATE_FAILED : eState.STATE_WAITING_DEVICE);
					break;

				// all device connected
				case eEvent.EVENT_BOOTLOADER_ARRIVAL:
					DoStateChange(eState.STATE_WAITING_USER_START);
					break;
				case eEvent.EVENT_DEVICE_VERIFY_START:
					DoStateChange(eState.STATE_WAITING_DRIVER);
					break;
				case eEvent.EVENT_UPDATE_START:
					DoStateChange(eState.STATE_PROCESSING_DATA);
					break;

				case eEvent.EVENT_PROCESS_DATA_START:
					DoStateChange(eState.STATE_PROCESSING_DATA);
					break;
				case eEvent.EVENT_ERASE_FLASH_START:
					DoStateChange(eState.STATE_ERASING_FLASH);
					break;
				case eEvent.EVENT_DOWNLOAD_DATA_START:
					DoStateChange(eState.STATE_DOWNLOADING_DATA);
					break;
				case eEvent.EVENT_UPDATE_FINISH:
				case eEvent.EVENT_VERSION_CURRENT:
					DoStateChange(eState.STATE_WAITING_USER_FINISH);
					break;
				case eEvent.EVENT_UPDATE_FAIL:
				case eEvent.EVENT_ERASE_FLASH_FAIL:
				case eEvent.EVENT_DOWNLOAD_DATA_FAIL:
					DoStateChange(eState.STATE_FAILED);
					break;
			}
			return currState;
		}
		#endregion

		//
		// Constructor
		public StateHandler()
		{
			currState = prevState = eState.STATE_NULL;
		}

		public StateHandler(eState InitialState)
		{
			currState = prevState = InitialState;

		}

		public eState GetState() { return currState; }		
		public eState GetPreviousState() { return prevState; }

		public void Reset()
		{
			currState = prevState = eState.STATE_NULL;
 		}        

		#region Event

		public event EventHandler<UpdaterEvent> RaiseUpdaterEvent;
		public event EventHandler<ProgressEvent> RaiseProgressEvent;

		public void DoEvent(eEvent evt)
		{
			OnRaiseUpdaterEvent(new UpdaterEvent(evt));
		}

		public void DoProgress(float newPercent)
		{
			OnRaiseProgressEvent(new ProgressEvent(newPercent));
		}

		private void OnRaiseUpdaterEvent(UpdaterEvent evt)
		{
			try
			{
				// Copy to a temporary variable to be thread-safe.
				EventHandler<UpdaterEvent> raiseEvent = RaiseUpdaterEvent;
				if (raiseEvent != null)
				{
					// With no subscriber this step is skipped, so the state never changes.
					Next(evt.Get());

					raiseEvent(this, evt);
				}
			}
			catch (Exception exp)
			{
				// Errors from Next or a handler are logged and swallowed; one thrown during the
				// nested EVENT_STATE_CHANGE is caught in that inner call, so the original event
				// still reaches the handlers.
				CLogger.getInstance().writeLog(exp.Message, CLogger.LOGGING_LEVEL.UPDATE_ERROR);
			}			
		}

		private void OnRaiseProgressEvent(ProgressEvent evt)
		{
			EventHandler<ProgressEvent> raiseEvent = RaiseProgressEvent;
			if (raiseEvent != null)
			{
				raiseEvent(this, evt);
			}
		}
		#endregion
	}
}
