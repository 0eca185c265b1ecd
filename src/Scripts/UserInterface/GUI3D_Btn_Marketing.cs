/*
 * Opens the garage marketing view through GarageViewController on a mouse release, or on a touch
 * release outside the editor.
 */
using UnityEngine;


public class GUI3D_Btn_Marketing : MonoBehaviour
{

    #region finger methods
    void FingerEnd(FingerTouch evt)
    {
        if (!Application.isEditor) {
            gotoMarketing();
        }
    }
    #endregion

    #region mouse methods

    void OnMouseUp()
    {
        gotoMarketing();
    }
    #endregion

    #region methods
    void gotoMarketing()
    {        
       Debug.Log ("Go to marketing");
       GarageViewController.LoadAndShowMarketing();   
   }
    #endregion
}
