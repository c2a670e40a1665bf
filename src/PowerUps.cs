/*
 * After a 20-second wait, activates the power-up at a random index from 0 to 8, waits 2 seconds
 * and restarts itself. This repeats about every 22 seconds.
 */
using UnityEngine;
using System.Collections;

public class PowerUps : MonoBehaviour
{
    public GameObject[] Power_Ups;
    public GameObject placeOfinstantiatingPowerUp;
    float boosterIterations;
    float jumperIterations;
    int placeOfIteration;
    int Power_Up_no;
    private Vector3 viewPos;

    void Start()
    {
        StartCoroutine(show_powerUp());
    }

    IEnumerator show_powerUp()
    {
        yield return new WaitForSeconds(20);
        Power_Up_no = Random.Range(0, 9);
        Power_Ups[Power_Up_no].SetActive(true);
        yield return new WaitForSeconds(2);
        StartCoroutine(show_powerUp());
    }
}
