/*
 * Runs the puzzle of one picture. SplitImage cuts the sprite in imageSR into a gridSize by
 * gridSize set of parts, pushes each part to a random depth and tilts the whole away from the
 * player. Update then turns the whole by mouse drags until its rotation comes within finishAngle
 * degrees of identity. At that point the parts are destroyed, the whole picture is shown again and
 * GameController.instance.ImageFinished is called. DestroyParts also resets the rotation and
 * clears playing, so Update ignores input until the next SplitImage.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotationCenter : MonoBehaviour
{
    [Header(" Picture ")]
    public SpriteRenderer imageSR;

    [Header(" Tuning ")]
    public int gridSize = 4;
    public float rotateSpeed = 0.2f;
    public float maxDepth = 3f;
    public float minStartAngle = 30f;
    public float maxStartAngle = 60f;
    public float finishAngle = 4f;

    List<GameObject> parts = new List<GameObject>();
    bool playing;
    Vector3 lastMousePosition;

    // Cuts the picture into parts at random depths and turns the whole away from the player.
    public void SplitImage(int spriteIndex)
    {
        DestroyParts();
        // Seeding with the picture index gives the same picture the same depths and start angles
        // each time; this also resets Unity's shared random state.
        Random.InitState(spriteIndex);

        Sprite sprite = imageSR.sprite;
        // Float division: a 512 px sprite with gridSize 4 gives 128 px parts, and a width that
        // does not divide evenly gives fractional rects.
        float partWidth = sprite.rect.width / gridSize;
        float partHeight = sprite.rect.height / gridSize;

        for (int row = 0; row < gridSize; row++)
        {
            for (int column = 0; column < gridSize; column++)
            {
                Rect partRect = new Rect(sprite.rect.x + column * partWidth, sprite.rect.y + row * partHeight, partWidth, partHeight);
                GameObject part = new GameObject("Part " + column + "," + row);
                part.transform.parent = transform;
                // Each part's centre is measured from the sprite's centre, in units; for column 0
                // of a 512 px sprite at 100 pixels per unit, x is (64 - 256) / 100 = -1.92.
                part.transform.localPosition = new Vector3(
                    ((column + 0.5f) * partWidth - sprite.rect.width / 2) / sprite.pixelsPerUnit,
                    ((row + 0.5f) * partHeight - sprite.rect.height / 2) / sprite.pixelsPerUnit,
                    Random.Range(-maxDepth, maxDepth));
                // Each part shares the sprite's texture and pixels per unit, so the parts keep the
                // scale of the whole picture.
                part.AddComponent<SpriteRenderer>().sprite = Sprite.Create(sprite.texture, partRect, new Vector2(0.5f, 0.5f), sprite.pixelsPerUnit);
                parts.Add(part);
            }
        }

        imageSR.gameObject.SetActive(false);
        // Each axis gets 30 to 60 degrees of either sign, so play starts well past the 4 degree
        // finish.
        transform.rotation = Quaternion.Euler(RandomStartAngle(), RandomStartAngle(), 0);
        playing = true;
    }

    float RandomStartAngle()
    {
        float angle = Random.Range(minStartAngle, maxStartAngle);
        // The int overload of Random.Range excludes its maximum, so this gives 0 or 1, each half
        // the time.
        return Random.Range(0, 2) == 0 ? angle : -angle;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }

        // The press frame only records the pointer, so the first drag frame measures from the
        // press point and the picture does not jump.
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 delta = Input.mousePosition - lastMousePosition;
            lastMousePosition = Input.mousePosition;
            // Multiplying on the left turns about world axes: 10 px of horizontal drag at 0.2
            // turns -2 degrees about up.
            transform.rotation = Quaternion.AngleAxis(-delta.x * rotateSpeed, Vector3.up) * Quaternion.AngleAxis(delta.y * rotateSpeed, Vector3.right) * transform.rotation;

            if (Quaternion.Angle(transform.rotation, Quaternion.identity) < finishAngle)
            {
                DestroyParts();
                imageSR.gameObject.SetActive(true);
                GameController.instance.ImageFinished();
            }
        }
    }

    /// <summary>
    /// Destroy removes the objects at the end of the frame, but the list is cleared at once so a
    /// following SplitImage starts empty.
    /// </summary>
    public void DestroyParts()
    {
        foreach (GameObject part in parts)
        {
            Destroy(part);
        }
        parts.Clear();
        transform.rotation = Quaternion.identity;
        playing = false;
    }
}
