/*
 * World-space sprite button: ButtonDown darkens the sprite, invokes OnPress, and restores white
 * 0.3 seconds later.
 */
using UnityEngine;
using UnityEngine.Events;

public class RayCastButton : MonoBehaviour
{
	public UnityEvent OnPress;

	void Start ()
	{

	}

	public void ButtonDown()
	{
		GetComponent<SpriteRenderer>().color = new Color(0.7f,0.7f,0.7f);
		OnPress.Invoke();
		Invoke("RestoreState",0.3f);
	}

	public void ButtonUp()
	{

	}

	public void ButtonOut()
	{

	}

	void RestoreState()
	{
		GetComponent<SpriteRenderer>().color = new Color(1,1,1f);
	}
}
