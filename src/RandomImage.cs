/*
 * Runs a timed two-choice picture quiz: each round shows one sprite from Resources/pic, puts its
 * name and a wrong name from a related list on the two buttons, and restarts a countdown bar.
 * ReadData must run before RandomizeImage, because names come from the text files under
 * Resources/tex, where line r of the first loaded file names sprite r. DecreaseTimer runs on
 * InvokeRepeating until time runs out and GameQuiz shows game over. CheckAnswer compares a button
 * index with randomPlace, scoring and starting the next round when they match.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class RandomImage : MonoBehaviour {

    int r;
    int nextR;
    public static int f;
    public int totalImage = 7;

    public float t;

    public static RandomImage Instance;

	public List<List<string>> dataList;

    bool isMultiple = true;
    string nameTrue;
    public int score;

    Transform timebar;
    float timer;

    Sprite[] allImages;
    /// <summary>
    /// 0 when the correct name is on the left button, 1 when it is on the right.
    /// </summary>
    int randomPlace = 0;
    string nameFalse;

	void Start () {
        isMultiple = GameStateManager.ManifestData.multiple;
        t = GameStateManager.ManifestData.timer;

        timebar = GameObject.Find("timebar").transform;

        PlayerPrefs.SetInt("Score", 0);

        allImages = Resources.LoadAll<Sprite>("pic");

         Instance = this;
		 
		 ReadData(); 

         RandomizeImage();
	}

    /// <summary>
    /// Called every 0.1 s and subtracting 0.1, so timer counts seconds; with t at 10, three seconds
    /// in the bar is at scale 0.7.
    /// </summary>
    void DecreaseTimer()
    {
        if (timer > 0)
        {
            timer -= 0.1f;

            float ratioScale = timer / t;

            timebar.localScale = new Vector2(ratioScale, 1);
        }
        else
        {
            CancelInvoke("DecreaseTimer");

            GameOver();
        }
    }

    void GameOver()
    {
        GameQuiz.instance.GoToGameOverPage();
    }

    public void RandomizeImage() {

        // Stops the previous round's countdown so a new round does not stack a second repeating
        // timer.
        CancelInvoke();
        timer = t;
        timebar.localScale = new Vector2(1, 1);

        f = 0;
        nextR = Random.Range(0, totalImage);

        // Steers away from repeating the last image: a repeat of 3 becomes 4, and a repeat of the
        // last index wraps to 0.
        if (nextR == r)
        {
            r = nextR + 1;
            r = r >= totalImage ? 0 : r;
        }
        else
        {
            r = nextR;
        }
        Debug.Log(r);

        Debug.Log("Random Angka ----------------> " + r);

		Sprite newSprite = allImages[r];
		
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		
		sr.sprite = newSprite;

        // Each line of the first file is name;index, where index + 1 selects the list of wrong
        // names, since list 0 is the name list itself.
        string[] data = dataList[0][r].Split(';');

        int unitIdCategory = int.Parse(data[1]) + 1;

        nameTrue = data[0];
        // A slash marks a line break in the button text, so a/b shows on two lines.
        string[] splitString = nameTrue.Split('/');

        int splitLength = splitString.Length;
        if (splitLength > 1)
        {
            nameTrue = string.Empty;
            for (int i = 0; i < splitLength; i++)
            {
                nameTrue += splitString[i];

                if (i < splitLength - 1)
                {
                    nameTrue += "\n";
                }
            }
        }
        
        // Draws wrong names from the category list until one differs from the correct name; both
        // are compared after the slash formatting.
        do
        {
            int randomCategory = Random.Range(0, dataList[unitIdCategory].Count);
            nameFalse = dataList[unitIdCategory][randomCategory];

            string[] splitStringFalse = nameFalse.Split('/');
   
            splitLength = splitStringFalse.Length;
            if (splitLength > 1)
            {
                nameFalse = string.Empty;
                for (int j = 0; j < splitLength; j++)
                {

                    nameFalse += splitStringFalse[j];

                    if (j < splitLength - 1)
                    {
                        nameFalse += "\n";
                    }
                }
            }
        } while (nameFalse == nameTrue);

        GameObject buttonLeft = GameObject.Find("btn_left");
        GameObject buttonRight = GameObject.Find("btn_right");

        if (isMultiple)
        {
            // In multiple mode the correct name goes on a random side.
            randomPlace = Random.Range(0, 2);

            buttonLeft.GetComponentInChildren<TextMesh>().text = randomPlace == 0 ? nameTrue : nameFalse;
            buttonRight.GetComponentInChildren<TextMesh>().text = randomPlace == 1 ? nameTrue : nameFalse;
        }
        else
        {
            // Otherwise the side is fixed: the correct name goes left only when mainCategory, the
            // first line of list 1 formatted like the names, equals it.
            string mainCategory = dataList[1][0];
            string[] splitdata = mainCategory.Split('/');

            splitLength = splitdata.Length;
            if (splitLength > 1)
            {
                mainCategory = string.Empty;
                for (int j = 0; j < splitLength; j++)
                {

                    mainCategory += splitdata[j];

                    if (j < splitLength - 1)
                    {
                        mainCategory += "\n";
                    }
                }
            }

            if (mainCategory == nameTrue)
            {
                randomPlace = 0;
            }
            else
            {
                randomPlace = 1;
            }

            buttonLeft.GetComponentInChildren<TextMesh>().text = randomPlace == 0 ? nameTrue : nameFalse;
            buttonRight.GetComponentInChildren<TextMesh>().text = randomPlace == 1 ? nameTrue : nameFalse;
        }

        // First tick after 0.01 s, then every 0.1 s.
        InvokeRepeating("DecreaseTimer", 0.01f, 0.1f);
    }
	
	public void ReadData()
	{
    	StringReader reader = null;
		
		dataList = new List<List<string>>();
		
	
		// Every text asset under Resources/tex becomes its own list of lines, in load order.
		Object[] loadFiles = Resources.LoadAll("tex/",typeof(TextAsset));

        for (int i = 0; i < loadFiles.Length; i++)
        {
            Debug.Log("------- > " + loadFiles[i].name);

            reader = new StringReader((loadFiles[i] as TextAsset).text);

            List<string> listInput = new List<string>();

            if (reader == null)
            {
                Debug.Log("data not found or not readable");
            }
            else
            {
                string text;
                while ((text = reader.ReadLine()) != null)
                {
                    listInput.Add(text);
                }
            }

            dataList.Add(listInput);
        }

        // The number of name lines sets how many images RandomizeImage chooses from.
        totalImage = dataList[0].Count;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public string NameFalse { get { return nameFalse; } }
    public string NameTrue { get { return nameTrue; } }
    /// <summary>
    /// id is the pressed button, 0 left and 1 right; a wrong pick just returns false with no score
    /// change and no new round.
    /// </summary>
    public bool CheckAnswer(int id)
    {
        if (id == randomPlace)
        {
            score++;

            SoundEffectsHelper.instance.MakeCorrectSound();
            RandomizeImage();

            return true;
         }
        else
        {
            return false;
        }
    }
}
