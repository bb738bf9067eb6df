/*
 * Defines the event and state values shared by the state handler and the rest of the updater.
 * Events are raised by the UI and the update process; StateHandler.Next turns only some of them
 * into state changes, and EVENT_STATE_CHANGE is the one it raises itself after every transition.
 */
namespace DeviceUpdater
{
	/******************************** Event *************************************/
	public enum eEvent
	{
		/// <summary>
		/// Event values after EVENT_NULL are numbered implicitly in declaration order, so inserting
		/// a new event shifts the numbers of all that follow it.
		/// </summary>
		EVENT_NULL = 0,
		EVENT_UPDATER_START,		// fsm start the updater flow
		EVENT_UPDATE_START,			// UI notifies the update start action (by button)
		EVENT_UPDATE_FINISH,		// Process do notifies the whole flow has been completed
		EVENT_UPDATE_FAIL,			// Process do notifies the whole flow has been failed

		EVENT_DEVICE_DETECT,		// UI notifies the device is detected
		EVENT_DEVICE_VERIFY_START,	// Process do notifies the device verification step starts
		EVENT_DEVICE_VERIFY_FINISH,	// Process do notifies the device verification step successes with VID/PID
		EVENT_DEVICE_REMOVE,

		EVENT_BOOTLOADER_DETECT,	// UI notifies the bootloader is detected
		EVENT_BOOTLOADER_SWITCH_START,	// Process do notifies the step that switching to bootloader starts
		EVENT_BOOTLOADER_SWITCH_FINISH,	// Process do notifies the step that switching to bootloader finishes
		EVENT_BOOTLOADER_ARRIVAL,	// UI notifies that bootloader has been plugged in by user click button
		EVENT_BOOTLOADER_READY,		// Process do notifies the step that bootloader is ready with enough information to process
		EVENT_BOOTLOADER_REMOVE,	// UI notifies the bootloader has been removed
		
		EVENT_PROCESS_DATA_START,	// Process do notifies the step that data starts processing
		EVENT_PROCESS_DATA_FINISH,	// Process do notifies the step that data process successfully
		EVENT_PROCESS_DATA_FAIL,	// Process do notifies the step that data process fails
		
		EVENT_ERASE_FLASH_START,	// Process do notifies the step that erasing flash starts
		EVENT_ERASE_FLASH_FINISH,	// Process do notifies the step that erasing flash successfully
		EVENT_ERASE_FLASH_FAIL,		// Process do notifies the step that erasing flash fails
		
		EVENT_DOWNLOAD_DATA_START,	// Process do notifies the step that downloading data starts
		EVENT_DOWNLOAD_DATA_FINISH, // Process do notifies the step that downloading data successfully
		EVENT_DOWNLOAD_DATA_FAIL,	// Process do notifies the step that downloading data fails
		
		EVENT_VERIFY_FIRMWARE_START, // Process do notifies the step that firmware verification starts
		EVENT_VERIFY_FIRMWARE_FINISH, // Process do notifies the step that firmware verification finishes
		EVENT_VERIFY_FIRMWARE_FAIL, // Process do notifies the step that firmware verification fails

		EVENT_UPDATE_BUTTON_CLICK, // UI notifies the step that update firmware
		EVENT_NEXT_BUTTON_CLICK,	// UI notifies the step that proceed to next update
		EVENT_TIMEOUT,				// UI notifies the time-out that a time-dependent operation  has passed the period

		/// <summary>
		/// Raised by DoStateChange after each transition; Next has no case for it, so it never
		/// causes a further transition.
		/// </summary>
		EVENT_STATE_CHANGE,			// super state change event
		EVENT_VERSION_CURRENT,		// current version is up-to-date

	};

	/// <summary>
	/// States carry explicit numbers, so their values stay fixed regardless of declaration order.
	/// </summary>
	public enum eState
	{
		STATE_NULL = 0,
		STATE_WAITING_DEVICE = 1,
		STATE_WAITING_DRIVER = 2,
		STATE_WAITING_BOOTLOADER = 3,
		STATE_PROCESSING_DATA = 4,
		STATE_ERASING_FLASH = 5,
		STATE_DOWNLOADING_DATA = 6,
		STATE_WAITING_USER_START = 7,
		STATE_WAITING_USER_FINISH = 8,
		/// <summary>
		/// STATE_FAILED and STATE_LAST share 9, and NUM_STATES counts the values 0 through 9, so a
		/// state added after STATE_FAILED needs both markers updated.
		/// </summary>
		STATE_FAILED = 9,	// = STATE_LAST

		STATE_LAST = 9,
		NUM_STATES = 10
	};
}
