/*
 * Switches CanvasGroups between hidden (transparent, not interactive, letting raycasts through)
 * and fully shown; EnableCG undoes for one group what HideAllCGs does.
 */
using UnityEngine;

public class MyUtils
{
    public static void HideAllCGs(CanvasGroup[] canvasGroups)
    {
        foreach (CanvasGroup canvasGroup in canvasGroups)
        {
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
    }

    public static void EnableCG(CanvasGroup canvasGroup)
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }
}
