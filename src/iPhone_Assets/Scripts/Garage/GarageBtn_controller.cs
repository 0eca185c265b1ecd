/*
 * Routes presses on garage buttons to the GarageViewController method matching the button's
 * GarageBtnType. Mouse release always triggers the action. Touch release triggers it only outside
 * the editor, so in the editor a press is handled once, through OnMouseUp. A type with no matching
 * branch does nothing.
 */
using UnityEngine;

public class GarageBtn_controller : MonoBehaviour {
	
	public GarageViewController gvc;
	public GarageBtnType gbt;
	
	void OnMouseUp(){
        toScene();
    }
	
	void FingerEnd( FingerTouch fingerTouch)
    {
        if( Application.isEditor == false )
        	toScene();
    }
    
    void toScene()
    {
    	// The branches are tested in order and at most one runs, since each compares gbt with a
    	// different type.
    	if(gbt == GarageBtnType.Racing)
        {
        	gvc.goToRacing();
        }else if(gbt == GarageBtnType.Factory)
        {
	        gvc.goToFactory();
        }else if(gbt == GarageBtnType.Marketing)
        {
	        gvc.goToMarketing();
        }else if(gbt == GarageBtnType.Delete)
        {
        	gvc.goToDel();
        }else if(gbt == GarageBtnType.Back)
        {
        	gvc.goToBack();
        }else if(gbt == GarageBtnType.Tutor)
        {
        	gvc.goToTutor();
        }else if(gbt == GarageBtnType.goToDelConfirm)
        {
        	gvc.goToDelCarConfirm();
        }else if(gbt == GarageBtnType.goToDelCancel)
        {
        	gvc.goToDelCarCancel();
        }else if(gbt == GarageBtnType.Commercial)
        {
        	gvc.goToCommerical();
        }
        else if(gbt == GarageBtnType.buyCP)
        {
        	gvc.goToBuyCP();
        }
        else if(gbt == GarageBtnType.FreeMode)
        {
        	gvc.goToFreeMode();
        }
    }
}
