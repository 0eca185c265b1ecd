/*
 * Holds one tutorial page's text and the flags TutorialScreenController reads to show or hide
 * navigation icons; assignText copies each string into the matching TextMesh with a set scale and
 * z rotation.
 */
using UnityEngine;
using Holoville.HOTween;

public class TutorialScreen : MonoBehaviour
{
    public string[] tutorialText;
    public TextMesh[] textbox;
    public bool preSence, playGame, skip, ntPage, prePage;
    public float scaleSize;
    public int rotateAngle;

	

    [ContextMenu("Assign Text to TextBox")]
    public void assignText()
    {
        for (int i = 0; i < tutorialText.Length; i++)
        {
            textbox[i].text = tutorialText[i];
            textbox[i].gameObject.transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
            textbox[i].gameObject.transform.eulerAngles = new Vector3(0, 0, rotateAngle);
        }
    }
}
