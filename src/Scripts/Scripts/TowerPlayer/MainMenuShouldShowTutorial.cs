/*
 * Decides at main-menu start whether to spawn the tutorial. If either tutorial part has not been
 * shown, it creates the prefab and initializes it.
 */
using UnityEngine;

public class MainMenuShouldShowTutorial : MonoBehaviour 
{
	public MainMenuTutorial tutorialPrefab;

    public void Init(MainMenuManager mainMenuManager)
    {
        TutorialData data = mainMenuManager.GameManager.tutorialLoader.TutorialData;

        if (!data.hasShowedMainMenuTutorialPart1 || !data.hasShowedMainMenuTutorialPart2)
        {
            MainMenuTutorial tut = Instantiate<MainMenuTutorial>(tutorialPrefab);
            if (tut != null)
                tut.Init(mainMenuManager);
        }

        // Removes just this component, not its GameObject.
        Destroy(this);
    }
}
