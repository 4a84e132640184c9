using UnityEngine;
using System.Collections;

public class BluetoothManager : MonoBehaviour {

    public bool isShowConnectPopup = false;

    public void ConnectDevice(string address)
    {
        Singleton<GameManager>.Instance.bdBluetooth.ConnectDevice(address);
    }

    // The toothbrush reports each change of its connection here.
    public void OnConnectionChanged(bool connected)
    {
        Singleton<GameManager>.Instance.isConnected = connected;
    }

    // Asks the player to connect the toothbrush until it is connected; each answer asks the device again.
    public IEnumerator ShowConnectPopup(SceneClass scene)
    {
        isShowConnectPopup = true;
        string text = Singleton<GameManager>.Instance.languageManager.RawTextDatabase["칫솔을 연결해 주세요"];

        while (!Singleton<GameManager>.Instance.isConnected)
        {
            yield return scene.StartCoroutine(scene.MessageBox(text, THEGUILIB.DefineClass.MessageBoxType.MB_OK, "예", "아니요", answer => ConnectDevice(string.Empty)));
        }

        isShowConnectPopup = false;
    }
}
