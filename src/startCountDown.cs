/*
 * Runs a 3-2-1-0 countdown. Start sets 3, each step sets the next number and schedules the
 * following one a second later, and Fin shows UIpause, hides the counter and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class startCountDown : MonoBehaviour
{
    public float num;
    Text numbers;
    public GameObject counterUI;
    public GameObject UIpause;
    void Start()
    {
        numbers = counterUI.GetComponent<Text>();
        num = 3;
        // Invoke runs on scaled time, so the countdown stalls while Time.timeScale is 0.
        Invoke("Get2", 1);
    }

    void Update()
    {
        numbers.text = num.ToString();

    }

    void Get2()
    {
        num = 2;
        Invoke("Get1", 1);
    }
    void Get1()
    {
        num = 1;
        Invoke("Get0", 1);
    }
    void Get0()
    {
        num = 0;
        Invoke("Fin", 1);
    }
    void Fin()
    {
        UIpause.SetActive(true);
        counterUI.SetActive(false);
        Destroy(this.gameObject);
    }
}
