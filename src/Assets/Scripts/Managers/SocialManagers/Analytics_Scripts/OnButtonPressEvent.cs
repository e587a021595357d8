/*
 * Sends one analytics event with the category, action, label, value and parameters set in the
 * Inspector whenever Press is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnButtonPressEvent : MonoBehaviour 
{
    public AdCategories.IS category;
    public AdActions.IS action;
    public AdLabels.IS label;
    public AdValues.IS value;
    public string[] paramKeys;
    public string[] paramValues;

	public void Press()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Keys pair with values by index: a key with no value gets null, extra values are ignored,
        // and a repeated key makes Add throw.
        for(int i = 0; i < paramKeys.Length; i++)
        {
            object val = null;
            if(i < paramValues.Length)
            {
                val = paramValues[i];
            }
            data.Add(paramKeys[i], val);
        }

        EventBuilder.Build(category, action, label, value, data);
    }
}
