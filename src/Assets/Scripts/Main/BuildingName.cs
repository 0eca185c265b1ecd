/*
 * Holds a set of text meshes for building names and has no behaviour.
 */
using UnityEngine;
public class BuildingName : MonoBehaviour {

    public TextMesh[] buildingName;

}
