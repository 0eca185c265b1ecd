using UnityEngine;

// Marks a car part whose look the factory changes (colour and sticker); dropped from the drivable body.
public class ChangeTexture : MonoBehaviour
{
}
