/*
 * Small helpers: one reads a member's name from a lambda expression, and the other builds a URL
 * for the streaming assets folder.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

public class Util
{
	public static class MemberInfoGetting
	{
		public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
		{
			// The cast throws when the lambda body is not a member access, as in () => a + b.
			MemberExpression expressionBody = (MemberExpression) memberExpression.Body;
			return expressionBody.Member.Name;
		}
	}

    public static string StreamingAssetsPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the streaming assets sit inside the app archive, so they are reached
                // through a jar: URL.
                return "jar:file://" + Application.dataPath + "!/assets";
            }
            return "file://" + Application.streamingAssetsPath;
        }
    }
}
