/*
 * Empty class with only a parameterless constructor and no members.
 */
using UnityEngine;


public class MyDelegate
{
	public MyDelegate ()
	{
	}
}
