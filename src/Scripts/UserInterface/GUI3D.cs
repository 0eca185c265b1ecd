// Settings of the 3-D user interface.
public static class GUI3D
{
	public static bool UseResolutionAdaptation = false;
}
