//Make a Word script

using UnityEngine.UI;
using UnityEngine;

public class MakeAWord : MonoBehaviour {
	public Text MakeAword;

	public static int characterPlaceValue;	//characterPlace value in the word
	int LengthOfList;   //length of the list in the XMLScript
	int WordToMakeId;


	[SerializeField] public GameObject characterOfWord;

	string letter;
	char[] lettersOfWord;

	string wordtomake;
	int lastLetterIndex;

	Texture startingframe;

	public static string WordFromXmlScript;

	int i;
	public static MakeAWord instance = null;

    void Awake()
    {

        MakeAword.text = string.Empty;
        instance = this;
        WordToMakeId = PlayerPrefs.GetInt("WordToMakeId");
    }
    void Update()
    {
        if (HomeSceneManager.WordDayCompleted == true)
        {
            // The id is advanced and saved before DisplayWord reads it, and the new word starts at
            // its first letter. The flag is cleared afterwards so one completion advances exactly
            // one word.
            WordToMakeId++;
            PlayerPrefs.SetInt("WordToMakeId", WordToMakeId);
            characterPlaceValue = 0;
            DisplayWord();
            HomeSceneManager.WordDayCompleted = false;
        }
        
    }


	System.Collections.IEnumerator coroutineToStop;
    



    public void DisplayWord() {
        LengthOfList = XMLParsing.instance.Players.Count;

        // Past the end of the list the words start again from the first.
        WordFromXmlScript = XMLParsing.instance.Players[WordToMakeId % LengthOfList].name;
        PlayerPrefs.SetString("WordOfTheDay", WordFromXmlScript);
        wordtomake = WordFromXmlScript.ToLower ();  //lower the word


		//convert it into an array
		lettersOfWord = wordtomake.ToCharArray ();
		lastLetterIndex = lettersOfWord.Length - 1;

		// characterPlaceValue is static, so it keeps its value across instances and must stay
		// within the new word's length.
		letterToIlluminate (characterPlaceValue); //highlight the current character

		letter = lettersOfWord [characterPlaceValue].ToString ();
	}


	public void letterToIlluminate(int y)
    { 
		// The first y characters are white and the rest keep the default colour. For "Cat" with
		// y=1 the text is "<color=white>C</color>at".
		string firstPart = WordFromXmlScript.Substring (0, y);
        //first letter = 0 
		string secondPart = WordFromXmlScript.Substring (y);

		MakeAword.text = "<color=white>" + firstPart + "</color>" + secondPart;
	}


	public void letterCollected()
	{  
		// For "cat", two collects move to index 2, and the third
		// resets to 0 and awards 100.
		if (characterPlaceValue < lastLetterIndex)
		{
			characterPlaceValue++;
			letter = lettersOfWord[characterPlaceValue].ToString();

			letterToIlluminate(characterPlaceValue);
            Debug.Log (characterPlaceValue);
		}
		else {
            characterPlaceValue = 0;
            letterToIlluminate(characterPlaceValue);
            Debug.Log (characterPlaceValue);
			ScoreManager.instance.BalloonCollected(100);
		}
	}
    


}
