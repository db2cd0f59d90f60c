/*
 * Builds a sliding tile puzzle from the sprite pieces held in GameStateManager, leaving the last
 * grid slot empty, then scrambles it with random legal slides. Each SetMove method slides the tile
 * beside the gap into it, updates the gap index and the slot array together, and tweens the tile;
 * every finished tween calls CallCheckWin. Shuffle and Restart rescramble with isCheckWin off, so
 * scrambling slides are neither counted nor checked for a win. A win is reported to
 * Game9Puzzle.instance when every slot again holds the tile it started with.
 */
using UnityEngine;
using DG.Tweening;

public class Pic9Puzzle : MonoBehaviour
{
    public Sprite[] sprites;
    Sprite currentSprite;

    [Range(2,5)]
    public int dimension = 3;
    public float widthPxImage;

    public GameObject previewSprite;

    public Sprite shadowGrid;

    [HideInInspector]
    public int movePuzzle = 0;

    /// <summary>
    /// Current slot contents, indexed row by row from the bottom-left; the gap slot holds null.
    /// </summary>
    GameObject[] partArr;
    /// <summary>
    /// Solved layout, set only in Start; its last slot stays null, so a win also needs the gap back
    /// in the last slot.
    /// </summary>
    GameObject[] partCheckArr;
    /// <summary>
    /// Gates both move counting and win checks; it is false (its default) during Start's scramble
    /// and while Shuffle or Restart run.
    /// </summary>
    bool isCheckWin;
    int idSpace;

    // Use this for initialization
    void Start ()
    {
        Extensions.DeleteChild(transform);

        movePuzzle = 0;

        sprites = GameStateManager.CurrentSpriteArr;
        currentSprite = GameStateManager.CurrentSprite;
        dimension = GameStateManager.Dimension;
        widthPxImage = GameStateManager.WidthImage / 100f;


        int counter = 0;
        // The gap starts in the last slot, e.g. index 8 for a 3x3 grid.
        idSpace = dimension * dimension - 1;


        partArr = new GameObject[dimension * dimension];
        partCheckArr = new GameObject[dimension * dimension];

        previewSprite.GetComponent<SpriteRenderer>().sprite = currentSprite;
        previewSprite.SetActive(false);

        Debug.Log("Width ps: " + widthPxImage);

        // Places one tile per sprite in row-major order and stops after dimension*dimension-1
        // tiles, so the last slot stays empty.
        foreach (Sprite sprite in sprites)
        {
            if (counter == dimension * dimension -1)
                break;

            GameObject objStr = new GameObject("image-" + counter);

            SpriteRenderer sr = objStr.AddComponent<SpriteRenderer>();
            sr.sprite = sprite;
            objStr.transform.parent = this.transform;

            // Column is counter % dimension and row is counter / dimension, shifted back by half
            // the grid width; with dimension 3 and width 1, counter 5 lands at x 0.5, y -0.5.
            objStr.transform.SetLocalPositionX( (counter % dimension) * (widthPxImage) - (widthPxImage * dimension/ 2));
            objStr.transform.SetLocalPositionY( (counter / dimension) * (widthPxImage) - (widthPxImage * dimension/2));

            partArr[counter] = objStr;
            partCheckArr[counter] = objStr;

            counter++;
        }

        counter = 0;
        // Shadow backdrops fill every slot including the gap, one unit deeper on z than the tiles,
        // and are scaled by widthPxImage while tiles keep their sprite size.
        Sprite[] shadowArr = new Sprite[sprites.Length + 1];
        for (int i = 0; i < shadowArr.Length + 1; i ++)
        {
            shadowArr[i] = shadowGrid;

            if (counter == dimension * dimension)
                break;

            GameObject objStr = new GameObject("shadow-" + counter);
            SpriteRenderer sr = objStr.AddComponent<SpriteRenderer>();
            sr.sprite = shadowGrid;

            objStr.transform.parent = this.transform;
            objStr.transform.localScale = new Vector3(widthPxImage, widthPxImage, widthPxImage);

            objStr.transform.SetLocalPositionX((counter % dimension) * (widthPxImage) - (widthPxImage * dimension / 2));
            objStr.transform.SetLocalPositionY((counter / dimension) * (widthPxImage) - (widthPxImage * dimension / 2));
            objStr.transform.SetLocalPositionZ(1);

            counter++;
        }

        // Random picks that would leave the grid do nothing, so 500 picks make fewer real slides;
        // every slide is legal, so the scramble stays solvable.
        int splitNum = 500;
        RandomImage(splitNum);

        isCheckWin = true;

    }

    void RandomImage(int lengthRandom)
    {
        for (int i = 0; i < lengthRandom; i++)
        {
            int randomType = Random.Range(0, 4);

            switch (randomType)
            {
                case 0:
                    SetMoveDown();
                    break;
                case 1:
                    SetMoveLeft();
                    break;
                case 2:
                    SetMoveUp();
                    break;
                case 3:
                    SetMoveRight();
                    break;
                default:
                    break;

            }
            
        }
    }

	
	void Update () 
	{
	
	}

    /// <summary>
    /// Slides the tile one row above the gap (index idSpace+dimension) down into it; refused when
    /// the gap is already in the top row.
    /// </summary>
    internal void SetMoveDown()
    {
        if (idSpace + dimension < dimension * dimension)
        {
            idSpace += dimension;

            GameObject tempObject = partArr[idSpace];

            // Finishes every running tween first so the tile's position is final before a new
            // target is computed from it; completing also fires the pending CallCheckWin
            // callbacks.
            DG.Tweening.DOTween.Complete();
            tempObject.transform.DOMoveY(tempObject.transform.GetPositionY() - widthPxImage, 0.5f).SetEase(Ease.OutCirc).OnComplete(CallCheckWin);

            // The tile takes the old gap index and its own index becomes the new gap, keeping
            // idSpace and the null slot in step.
            partArr[idSpace - dimension] = tempObject;
            partArr[idSpace] = null;

            if (isCheckWin)
            {
                movePuzzle++;
            }
        }
    }

    /// <summary>
    /// Slides the tile one row below the gap up into it; refused when the gap is in the bottom row.
    /// </summary>
    internal void SetMoveUp()
    {
        if (idSpace - dimension >= 0)
        {
            DG.Tweening.DOTween.Complete();
            idSpace -= dimension;
            
            GameObject tempObject = partArr[idSpace];

            tempObject.transform.DOMoveY(tempObject.transform.GetPositionY() + widthPxImage, 0.5f).SetEase(Ease.OutCirc).OnComplete(CallCheckWin);

            partArr[idSpace + dimension] = tempObject;
            partArr[idSpace] = null;

            if (isCheckWin)
            {
                movePuzzle++;
            }
        }
    }

    /// <summary>
    /// Slides the tile left of the gap right into it; a gap in the left column, e.g. index 3 of a
    /// 3x3 grid, gives 0 - 1 and is refused.
    /// </summary>
    internal void SetMoveRight()
    {
        if (idSpace % dimension - 1 >= 0)
        {
            DG.Tweening.DOTween.Complete();
            idSpace -=  1;
            
            GameObject tempObject = partArr[idSpace];

            tempObject.transform.DOMoveX(tempObject.transform.GetPositionX() + widthPxImage, 0.5f).SetEase(Ease.OutCirc).OnComplete(CallCheckWin);

            partArr[idSpace + 1] = tempObject;
            partArr[idSpace] = null;

            if (isCheckWin)
            {
                movePuzzle++;
            }
        }
    }

    /// <summary>
    /// Slides the tile right of the gap left into it; a gap in the right column, e.g. index 5 of a
    /// 3x3 grid, gives 3 and is refused.
    /// </summary>
    internal void SetMoveLeft()
    {
        if (idSpace % dimension + 1 < dimension)
        {
            DG.Tweening.DOTween.Complete();
            idSpace += 1;
            
            GameObject tempObject = partArr[idSpace];

            tempObject.transform.DOMoveX(tempObject.transform.GetPositionX() - widthPxImage, 0.5f).SetEase(Ease.OutCirc).OnComplete(CallCheckWin);

            partArr[idSpace - 1] = tempObject;
            partArr[idSpace] = null;

            if (isCheckWin)
            {
                movePuzzle++;
            }
        }
    }

    /// <summary>
    /// Rescrambles with 30 random picks and keeps the current move count.
    /// </summary>
    internal void Shuffle()
    {
        isCheckWin = false;

        int numberShuffle = 30;
        RandomImage(numberShuffle);

        isCheckWin = true;
    }


    /// <summary>
    /// Rescrambles with 50 random picks and then zeroes the move count.
    /// </summary>
    internal void Restart()
    {
        isCheckWin = false;

        int splitNum = 50;
        RandomImage(splitNum);

        isCheckWin = true;

        movePuzzle = 0;
    }

    /// <summary>
    /// Compares each slot with the solved layout by object reference.
    /// </summary>
    void CallCheckWin()
    {
        if (isCheckWin)
        {
            bool isWin = true;

            for (int i = 0; i < dimension * dimension; i++)
            {
                if (partArr[i] == partCheckArr[i])
                {
                    print("file number " + i);
                }
                else
                {
                    isWin = false;
                }
            }

            if (isWin)
            {
                Game9Puzzle.instance.CallWin();
            }
        }
    }

    /// <summary>
    /// Toggles the full picture preview that Start hid.
    /// </summary>
    internal void View()
    {
        if (previewSprite.activeSelf)
        {
            previewSprite.SetActive(false);
        }
        else
        {
            previewSprite.SetActive(true);
        }

    }
}
