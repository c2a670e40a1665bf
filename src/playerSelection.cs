/*
 * Runs the character carousel. The left and right buttons step position through animalList with
 * wraparound, hiding the old entry and showing the new one with its name and either a select or a
 * buy button. A price of 0, or a saved 1 under saveName, marks an animal as owned. Buying
 * subtracts the price from the saved balloons or opens the shortage pop-up. Selecting saves a
 * lowercase key for MainScreenPlayersDisplay, then closes the menu after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;


public class playerSelection : MonoBehaviour
{
    public static playerSelection instance;
    public GameObject characterParent;
    [SerializeField]
    public GameObject[] animals;
    string selectedPlayer;
    
    public Text BuybtnAmt;
    public GameObject SelectButton;
    public GameObject buyButton;
    
    int position;
    float angle;
    float prevAngle;
    float startTime;

    public AnimalSelect[] animalList;

    void Start()
    {
        instance = this;
        // Depends on HomeSceneManager.instance, which is set in Awake, before this Start runs.
        DisplayAnimal(animalList[0]);
    }

    private void DisplayAnimal(AnimalSelect select)
    {
        select.character.SetActive(true);
        HomeSceneManager.instance.CharacterName.text = select.name;

        if (select.price == 0)
        {
            SelectButton.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetInt(select.saveName) == 1)
            {
                SelectButton.SetActive(true);
                buyButton.SetActive(false);
            }
            else
            {
                // For an unowned animal, only the price changes; button visibility stays as
                // HideAnimal left it, with select hidden and buy shown.
                BuybtnAmt.text = select.price.ToString();
            }
        }
    }

    private void HideAnimal(AnimalSelect select)
    {
        select.character.SetActive(false);
        SelectButton.SetActive(false);
        buyButton.SetActive(true);
    }
    
    public void PurchaseCharacter()
    {
        // An equal balance is enough. A price of 100 with 100 balloons held leaves 0.
        if (PlayerPrefs.GetInt("TotalBalloons") >= animalList[position].price)
        {
            PlayerPrefs.SetInt(animalList[position].saveName, 1);
            
          SelectButton.SetActive(true);
          buyButton.SetActive(false);
            PlayerPrefs.SetInt("TotalBalloons", PlayerPrefs.GetInt("TotalBalloons") - animalList[position].price);
        }
        else
        {
            HomeSceneManager.instance.openPopUp();
        }
    }

    public void playerSelect()
    {
        selectedPlayer = animalList[position].type;
        // The comparison is case-sensitive; any other type keeps the previous saved choice, but
        // the menu still closes.
        if (selectedPlayer =="Turtle")
        {
            PlayerPrefs.SetString("SelectedPlayer", "turtle");
        }
        else if (selectedPlayer == "Owl") 
        {
        PlayerPrefs.SetString("SelectedPlayer", "owl");
        }
        else if (selectedPlayer == "Dog")
        {
            PlayerPrefs.SetString("SelectedPlayer", "dog");
        }
        else if (selectedPlayer == "Cat")
        {
            PlayerPrefs.SetString("SelectedPlayer", "cat");
        }
        StartCoroutine(loadGame());
    }

    IEnumerator loadGame()
    {
        yield return new WaitForSeconds(0.5f);
        HomeSceneManager.instance.closeMenu();
    }

    public void onLeftClick()
    {
        prevAngle = angle;
        startTime = Time.time;
        angle -= 90;
        Scroll(-1);
    }

    public void onRightClick()
    {
        prevAngle = angle;
        startTime = Time.time;
        angle += 90;
        Scroll(1);
    }

    private void Scroll(int amount)
    {
        HideAnimal(animalList[position]);
        position += amount;
        // Example with 4 entries: left from 0 gives -1 and wraps to 3, and right from 3 gives 4
        // and wraps to 0.
        if (position < 0)
        {
            position = animalList.Length - 1;
        }
        if (position > animalList.Length-1)
        {
            position = 0;
        }
        DisplayAnimal(animalList[position]);
    }
}

[Serializable]
public class AnimalSelect
{
    public string name;
    public int price;
    public GameObject character;
    public string saveName;
    public string type;
}
