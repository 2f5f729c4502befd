/*
 * Publishes itself as the static Instance in Awake; in Start it fetches the current system from
 * GameManager and writes its name into the SystemName UILabel, which SetSystemName can overwrite
 * later.
 */
using UnityEngine;
using Assets.Scripts.Managers;
using SimpleJSON;

public class SystemViewGUI : MonoBehaviour
{
    public string SystemName;
    public JSONNode CurrentSystem;
    public static SystemViewGUI Instance;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        CurrentSystem = (JSONNode)GameManager.Instance.GetCurrentSystem();
        string systemName = GameManager.Instance.CurentSystemName;
        GameObject.Find("SystemName").GetComponent<UILabel>().text = systemName;
    }

    public void SetSystemName(string name)
    {
        GameObject.Find("SystemName").GetComponent<UILabel>().text = name;
    }
}
