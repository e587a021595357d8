using UnityEngine;

/// <summary>
/// Tutorial hole number2 to indicate the second button ex: input tutorial
/// </summary>
public class TutorialHoleNumber2 : TutorialHole
{
	/// <summary>
	/// Unlike the base class, this never looks up its own target. It stays idle until SetTarget is
	/// called, and then it drives only _Pos2.
	/// </summary>
	protected override void Update ()
	{
		//Target might be destroyed somewhere along the game and cause a MissingObject Exception
		if(Target == null || Target.Equals(null)) return;

		Vector2 viewportPosition = new Vector2(Target.transform.position.x / Screen.width, Target.transform.position.y / Screen.height);
		mat.SetVector ( "_Pos2", viewportPosition );
	}
}
