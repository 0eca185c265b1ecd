/*
 * Wraps a list of wheel settings in a single container object.
 */
using System.Collections.Generic;

public class SDWheelComponent
{
    public List<SDWheel> components;
}
