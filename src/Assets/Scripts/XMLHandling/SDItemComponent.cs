/*
 * Holds the list of item definitions as a single container.
 */
using System.Collections.Generic;
public class SDItemComponent
{
	public List<SDItem> components;
}
