/*
 * Both shop buttons only close the current pop-up through PopUpManager.
 */
using UnityEngine;

public class UICockShopPopup : MonoBehaviour 
{
	public void EnterShop()
	{
		MonoSingleton<PopUpManager>.Instance.ClosePopUp ();
	}

	public void DontEnterShop()
	{
		MonoSingleton<PopUpManager>.Instance.ClosePopUp ();
	}
}
