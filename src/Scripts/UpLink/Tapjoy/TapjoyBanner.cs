/*
 * Shows and hides a Tapjoy banner ad at pX, pY together with a camera, with _isShowing guarding
 * against repeated create and destroy calls.
 */
using UnityEngine;

public class TapjoyBanner : MonoBehaviour
{
    #region editor property

    public Camera tapjoyCamera;

    public float btnWidth = 60;
    public bool bShowDefault = true;
    public int pX = 40;
    public int pY = 270;
    #endregion editor property

    #region property

    private bool _isShowing;
    #endregion property

    #region mono behaviour method

    void Start()
    {

        if (bShowDefault)
        {
            showBanner();
        }
    }
    #endregion mono behaviour method
    #region TapjoyBanner method
    public void showBanner()
    {
        // A banner appears only when ComponentController.IsOn_BannerAd is set.
        if (!_isShowing && ComponentController.IsOn_BannerAd)
        {
            _isShowing = true;

            tapjoyCamera.enabled = true;

            TapjoyBinding.createBanner(pX, pY);

            gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// hideBanner turns the camera off but leaves this object active; closeBanner deactivates the
    /// object and leaves the camera as is.
    /// </summary>
    public void hideBanner()
    {
        if (_isShowing)
        {
            _isShowing = false;

            tapjoyCamera.enabled = false;

            TapjoyBinding.destroyBanner();
        }
    }

    private void closeBanner()
    {
        if (_isShowing)
        {

            _isShowing = false;

            TapjoyBinding.destroyBanner();

            gameObject.SetActiveRecursively(false);
        }
    }
    void OnDestroy()
    {
        // Runs whatever _isShowing says.
        TapjoyBinding.destroyBanner();
    }
    #endregion TapjoyBanner method
}
