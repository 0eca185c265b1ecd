/*
 * Runs the tutorial scene as a list of pages, showing one at a time. Start hides every page and
 * the profile bar and stops music; each page turn hides the current page, moves the index, shows
 * all navigation icons again, then hides those the new page's TutorialScreen flags switch off.
 */
using UnityEngine;
using Holoville.HOTween;

public class TutorialScreenController : MonoBehaviour
{
	private static MainClass mainClass;
	
    public GameObject[] pageOfTutor;
    public string preSenceName, gameSenceName;
    public GameObject previousSence, playGameSence, skipIcon, nextPage, previousPage;
    public TextMesh backText, playText, skipText, ntPageText, prePageText;
    private int currentTutorialPage;

    void Start()
    {
		mainClass = MainClass.sharedInstance;
		
		mainClass.hideProfileBar();
		
        for (int i = 0; i < pageOfTutor.Length; i++)
        {
            pageOfTutor[i].SetActiveRecursively(false);
        }
		
		AudioController.StopMusic();
        currentTutorialPage = 0;
        resetIcon();
        CheckTutorPageInfo();
    }

    public void turnToNextPage()
    {
        pageOfTutor[currentTutorialPage].SetActiveRecursively(false);
        // No bound check here; CheckTutorPageInfo clamps the upper end.
        currentTutorialPage++;
        resetIcon();
        CheckTutorPageInfo();
    }
    public void turnToPreviousPage()
    {
        pageOfTutor[currentTutorialPage].SetActiveRecursively(false);
        currentTutorialPage--;
        resetIcon();
        CheckTutorPageInfo();
    }
    private void CheckTutorPageInfo()
    {
        // Past the last page the index is held on it: with three pages, index 3 becomes 2.
        if (currentTutorialPage >= pageOfTutor.Length)
        {
            currentTutorialPage = pageOfTutor.Length - 1;
            Debug.Log("no more next page");
        }

        // Each page object needs a TutorialScreen component.
        TutorialScreen tutorialScreen = pageOfTutor[currentTutorialPage].GetComponent<TutorialScreen>();
        pageOfTutor[currentTutorialPage].SetActiveRecursively(true);

        // Icons are only hidden here; resetIcon must run first so an icon whose flag is on stays
        // visible.
        if (!tutorialScreen.preSence)
        {
            previousSence.SetActiveRecursively(false);
        }
        if (!tutorialScreen.playGame)
        {
            playGameSence.SetActiveRecursively(false);
        }
        if (!tutorialScreen.skip)
        {
            skipIcon.SetActiveRecursively(false);
        }
        if (!tutorialScreen.ntPage)
        {
            nextPage.SetActiveRecursively(false);

        }
        if (!tutorialScreen.prePage)
        {
            previousPage.SetActiveRecursively(false);
        }

    }
    private void resetIcon()
    {
        previousSence.SetActiveRecursively(true);
        playGameSence.SetActiveRecursively(true);
        skipIcon.SetActiveRecursively(true);
        nextPage.SetActiveRecursively(true);
        previousPage.SetActiveRecursively(true);
    }

}
