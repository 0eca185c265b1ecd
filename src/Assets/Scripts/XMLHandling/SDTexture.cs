/// <summary>
/// Pairs a texture path with the path of its UI image.
/// </summary>
public class SDTexture
{
	public string texturePath;
	
	public string uiFilePath;
}
