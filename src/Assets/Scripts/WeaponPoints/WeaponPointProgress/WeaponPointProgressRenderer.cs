/*
 * Shows a node's point progress as a row of dots and a percentage label, refreshed whenever
 * OnInvalidate arrives. Dots start hidden. While the target is the active node, a repeating 0.1 s
 * call runs a light along the dots and reveals them once the parent node is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPointProgressRenderer : MonoBehaviour {

    Text Label;

    WeaponPointNode Target;

    public WeaponPointConnectionRenderer[] Dots;

	void Awake()
	{

		Label = GetComponentInChildren<Text>();
		Target = GetComponent<WeaponPointProgress>().Target;
		Dots = GetComponentsInChildren<WeaponPointConnectionRenderer>();

		Hide();
	}

	void Start()
	{

		OnInvalidate();

	}

	void Hide()
	{

        for ( int i = 0; i < Dots.Length; i++ )
        {
            Dots[ i ].GetComponent< SpriteRenderer >().enabled = false;
        }
        
	}

    public void Show( )
    {

        for ( int i = 0; i < Dots.Length; i++ )
        {
            Dots[ i ].GetComponent< SpriteRenderer >().enabled = true;
        }
        
    }

	int index = 0;
	void UpdateInvoked()
	{

		if( Target.ParentNode.UserData.Unlocked )
		{
			Show();
		}

		Dots[ index ].TurnOn();

		// Previous dot, wrapping: with 5 dots, index 0 turns off dot 4.
		int last = index == 0 ? Dots.Length - 1 : index - 1;
		Dots[ last ].TurnOff();

		index = index == Dots.Length - 1 ? 0 : index + 1 ;

	}


	void OnInvalidate()
	{
		
		CancelInvoke();
		SetupDots();

		if( Target.IsActiveNode)
		{
			
			InvokeRepeating("UpdateInvoked", .1f, .1f);

		}

	}

	void SetupDots()
	{

        float percent = (float)Target.UserData.Points / (float)Target.GetTotalPoints();

        for( int i =0; i < Dots.Length; i ++ )
        {

            // Dot i is full when progress exceeds i/n: with 4 dots at 50%, thresholds 0, .25, .5,
            // .75 fill dots 0 and 1.
            float dotProgress = (float)i / (float)Dots.Length;
            Dots[ i ].SetIsFull( percent > dotProgress );

        }

        Label.text = string.Format("{0:P}", percent);

	}

}
