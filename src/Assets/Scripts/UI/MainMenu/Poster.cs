/*
 * Base class for main menu posters that stores the MainMenuManager passed to Init for subclasses
 * to read.
 */
using UnityEngine;

public class Poster : MonoBehaviour
{
    protected MainMenuManager mainMenuManager { get; private set; }

    public virtual void Init(MainMenuManager mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;
    }
}
