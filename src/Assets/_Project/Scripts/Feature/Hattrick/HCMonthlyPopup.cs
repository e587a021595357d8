/*
 * Closes the monthly hard-currency popup through HCSystem when its close button is clicked.
 */
using UnityEngine;

public class HCMonthlyPopup : MonoBehaviour
{
	public void OnCloseClicked()
	{
		HCSystem.CloseMonthlyPopup();
	}
}
