using UnityEngine;
using SmartLocalization;
using SimpleJSON;

public class GameManager : MonoBehaviour {

    public SoundManager soundManager;
    public LanguageManager languageManager;
    public BluetoothManager bluetoothManager;
    public bdBluetooth bdBluetooth;

    // The login scene, which this project does not hold, hands in the profile, the user and the language.
    public JSONNode userInfo;
    public string user_id;
    public string lang = "kr";
    public bool isConnected = false;

    private void Awake()
    {
        soundManager = Singleton<SoundManager>.Instance;
        languageManager = new LanguageManager();
        bluetoothManager = Singleton<BluetoothManager>.Instance;
        bdBluetooth = new bdBluetooth();
        bdBluetooth.ConnectionChanged += bluetoothManager.OnConnectionChanged;
    }

    private void Start()
    {
        languageManager.ChangeLanguage(lang);
    }

    // Follows the language now loaded: the next voice lines and labels use it.
    public void ApplyLangObjects()
    {
        lang = languageManager.CurrentlyLoadedLanguage;
    }
}
