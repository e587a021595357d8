/*
 * When unpauseOnClose is set, pauses the game on enable and unpauses on Close; Close skips screen
 * logging.
 */
using UnityEngine;

public class InfoPopup : PopUp
{
	public bool unpauseOnClose = true;

	protected void OnEnable()
	{
		if (unpauseOnClose) Eve.TriggerEvent(new E_GameIsPaused(true, true));
	}

	public override void Close()
	{
		if (unpauseOnClose) Eve.TriggerEvent(new E_GameIsPaused(false, false));
		popupManager.ClosePopUp();
		base.Close(false);
	}
}
