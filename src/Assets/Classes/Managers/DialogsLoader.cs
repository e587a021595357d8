/*
 * Looks up a dialog by id in the Resources list asset and returns an Object.Instantiate copy, or
 * null when no item's id matches.
 */
using UnityEngine;

public class DialogsLoader
{
    const string dialogsDataPath = "Dialogs/DialogList";

    public DialogItem LoadDialog(string id)
    {
        var database = Resources.Load<DialogList>(dialogsDataPath);
        DialogItem dlgItem = null;
        foreach (DialogItem item in database.list)
        {
            if (item.id == id)
            {
                dlgItem = Object.Instantiate(item);
                break;
            }
        }

        return dlgItem;
    }
}
