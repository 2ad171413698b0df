using Assets.Scripts;
using UnityEngine;

public class RestartPrefs : MonoBehaviour
{
    public bool restartPrefs;
    public bool addMoney;
    public int money;

    // Start is called before the first frame update
    void Start()
    {
        if (restartPrefs)
        {
        }
        if (addMoney)
        {
        }
    }
}
