/*
 * A picture cell of the menu grid that holds its image, number label and ad lock, and plays the
 * cell's Roll and Appear animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridButton : MonoBehaviour
{
    public Image image;
    public Text indexText;
    public Image AdLocked;
    public bool videoToUnlock;

    public void Roll()
    {
        GetComponent<Animator>().Play("Roll");
    }

    // The finished picture comes into the cell.
    public void Appear()
    {
        image.gameObject.SetActive(true);
        GetComponent<Animator>().Play("Appear");
    }
}
