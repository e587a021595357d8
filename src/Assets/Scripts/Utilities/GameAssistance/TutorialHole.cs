using UnityEngine.UI;
using UnityEngine;
using System;

/// <summary>
/// TutorialUIHole. Highlights a target object through the hole material.
/// </summary>
public class TutorialHole : MonoBehaviour
{
    public string TargetName;
	public float Radius = 0.292f;
	public bool IsDefault = true;
	
	protected Material mat;
	
	protected GameObject Target; //target to show
	protected RawImage image;
	
	protected virtual void Update()
	{
		//Target might be destroyed somewhere along the game and cause a MissingObject Exception
		if(Target == null || Target.Equals(null))
		{
			SetTarget();
		}
		else
		{
	        // The transform position is treated as screen pixels, which gives 0..1. For example,
	        // x=540 on a 1080-pixel-wide screen gives 0.5.
	        Vector2 viewportPosition = new Vector2(Target.transform.position.x / Screen.width, Target.transform.position.y / Screen.height);
            mat.SetVector("_Pos", viewportPosition);

			// IsDefault puts the second hole on the same spot, so only one hole is visible.
			if(IsDefault)
			{
				mat.SetVector("_Pos2", viewportPosition);
			}
		}
	}
	
	public void Activate()
	{
		image.enabled = true;
	}
	
	public void DeActivate()
	{
		image.enabled = false;
	}	

	public void SetTarget()
	{
		Target = GameObject.Find(TargetName);

        if (Target == null) return;

		image = GetComponent<RawImage>();
        mat = image.material;
        // For example, 1920/1080 gives about 1.78, which keeps the hole round.
        mat.SetFloat("_Aspect", (float)Screen.width/Screen.height);
        mat.SetFloat("_Radius", Radius);
	}
}
