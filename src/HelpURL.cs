/*
 * Attribute that accepts a URL in its constructor but stores nothing.
 */
using System;

public class HelpURL : System.Attribute {

	public HelpURL (string url)
	{
	}
}
