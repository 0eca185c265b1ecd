/*
 * Turns a mouse click or touch release on a tutorial button into one action chosen by btntype:
 * load the controller's previous or game scene, or move its tutorial page forward or back.
 */
using UnityEngine;
using Holoville.HOTween;

public class TutorialButton : MonoBehaviour
{
    public ButtonType btntype;
    public TutorialScreenController tscontroller;

    void OnMouseUp()
    {
        toScene();
    }

    void FingerEnd(FingerTouch fingerTouch)
	{
        // Touch release acts only outside the editor, where the click goes through OnMouseUp
        // instead.
        if (!Application.isEditor) {
			toScene();
        }
        
	}

    void toScene()
    {
        if (btntype == ButtonType.exit)
        {
			LoadScene.LoadLevel(tscontroller.preSenceName);

        }
        if (btntype == ButtonType.playGame)
        {
			LoadScene.LoadLevel(tscontroller.gameSenceName);
        }
        if (btntype == ButtonType.skip)
        {
			LoadScene.LoadLevel(tscontroller.gameSenceName);
        }
        if (btntype == ButtonType.nextPage)
        {
            tscontroller.turnToNextPage();
        }
        if (btntype == ButtonType.prePage)
        {
            tscontroller.turnToPreviousPage();
        }
    }
}
