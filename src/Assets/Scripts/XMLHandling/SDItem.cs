/*
 * Describes a purchasable car item: its coin and car-point prices, part type, required level,
 * index, model and UI paths, wheel and physics tuning, power, appearance and creativity scores,
 * default color, experience value and available textures.
 */
using System.Collections.Generic;
public class SDItem
{	
	// item that's for purchasing
	public int carPoint;
	public int coins;
	
	public CarPartType carPartType;
	public int levelRequired;
	
	public int itemindex;
	
	public string itempath;
	
	public string uiItemPath;
	
	public float wheelTorqueAcceleration;
	public float maxWheelTorque;
	public float minWheelTorque;
	public float maxWheelYAngles;
	public float minWheelYAngles;
	public float brakeTorque;
	public float mass;
	public float drag;
	public float angularDrag;
	
	public float power;
	public float appearance;
	public float creativity;

    public int defaultColor;
    public int itemExp;
    public List<SDTexture> textures;
}
