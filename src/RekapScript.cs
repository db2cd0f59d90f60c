/*
 * Fills a scrolling list during Awake with one row per answered word from
 * GameStateManager.WordList, alternating two row prefabs and showing each word, its meaning and
 * its lastPiece. Rows stack 150 units apart and the content height grows to fit them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RekapScript : MonoBehaviour {

    public GameObject contentList;
    public GameObject contentItemA;
    public GameObject contentItemB;

    List<Word> answerWord;

	// Use this for initialization
	void Awake () {

        answerWord = GameStateManager.WordList;

        for (int i = 0; i < answerWord.Count; i++)
        {
            Word actualWord = answerWord[i];
            
            GameObject instantiateSlot;

            if (i % 2 == 0)
            {
               instantiateSlot= Instantiate(contentItemA) as GameObject; 

            }
            else
            {
                instantiateSlot = Instantiate(contentItemB) as GameObject;
            }


            // Setting parent this way keeps the world scale, so the local scale is reset to one
            // below.
            instantiateSlot.transform.parent = contentList.transform;

     

            try
            {
                instantiateSlot.transform.FindChild("title").GetComponent<Text>().text = actualWord.baseWord;

                Text description = instantiateSlot.transform.FindChild("description").GetComponent<Text>();
                // Meanings under 100 characters turn best fit off and keep the prefab font size;
                // longer ones keep the prefab's best-fit setting.
                if (actualWord.meaning.Length < 100)
                {
                    description.resizeTextForBestFit = false;
                }
                description.text = actualWord.meaning;

                instantiateSlot.transform.FindChild("lastPiece").GetComponent<Text>().text = actualWord.lastPiece;


                RectTransform slotRectObj = instantiateSlot.GetComponent<RectTransform>();
                slotRectObj.SetLocalPositionX(0);
                slotRectObj.localScale = Vector3.one;
                // Row i sits at y -150*i, e.g. 0, -150 and -300 for three words.
                slotRectObj.SetLocalPositionY(-150 * i);
            }
            catch (System.NullReferenceException)
            {

                print("null sesuatu");
                throw;
            }

            

        }

        RectTransform content = contentList.GetComponent<RectTransform>();
        // One extra row of height is added, so three words give 600.
        content.sizeDelta = new Vector2(500, 150 * (answerWord.Count + 1));
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
