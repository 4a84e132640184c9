/*
 * Shared base for scenes: Awake takes the GameManager and its SoundManager, ShowPopup and
 * ClosePopup keep a stack of open popups each paired with a mask, and MessageBox fills a box from
 * the MessageBox prefab, pushes it, waits frame by frame for btnYes_Click or btnNo_Click, pops it
 * and passes the answer on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneClass : MonoBehaviour {

    protected GameManager gameManager;
    protected SoundManager soundManager;
    protected HttpRequest httpRequest = new HttpRequest();
    protected int resultCode;
    protected string resultData;

    // Each open popup with its mask, the top one last.
    private List<GameObject[]> popups = new List<GameObject[]>();
    /// <summary>
    /// Null until a button answers; one field serves every waiting box.
    /// </summary>
    private bool? messageBoxAnswer;

    private void Awake()
    {
        gameManager = Singleton<GameManager>.Instance;
        soundManager = gameManager.soundManager;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Ends on its first step, so a caller yielding it goes on in the same frame.
    /// </summary>
    public IEnumerator ShowPopup(GameObject popup, string maskName)
    {
        GameObject mask = Instantiate(Resources.Load("Prefabs/Panel - BlackMask"), Vector3.zero, Quaternion.identity) as GameObject;
        mask.name = maskName;
        popups.Add(new GameObject[] { popup, mask });
        popup.SetActive(true);
        yield break;
    }

    public void ClosePopup()
    {
        // With nothing open this does nothing.
        if (popups.Count == 0)
        {
            return;
        }

        GameObject[] top = popups[popups.Count - 1];
        popups.RemoveAt(popups.Count - 1);
        // The popup and its mask are switched off, not destroyed.
        top[0].SetActive(false);
        top[1].SetActive(false);
    }

    // Shows the text and captions (MB_OK shows only the first button), waits for the player's answer, closes the box,
    // then hands the answer to the callback.
    public IEnumerator MessageBox(string text, THEGUILIB.DefineClass.MessageBoxType type, string yes, string no, System.Action<bool> callback)
    {
        GameObject box = Instantiate(Resources.Load("Prefabs/MessageBox"), Vector3.zero, Quaternion.identity) as GameObject;
        box.transform.Find("lblMessage").GetComponent<UILabel>().text = text;
        box.transform.Find("btnYes/lblCaption").GetComponent<UILabel>().text = yes;
        box.transform.Find("btnNo/lblCaption").GetComponent<UILabel>().text = no;
        box.transform.Find("btnNo").gameObject.SetActive(type != THEGUILIB.DefineClass.MessageBoxType.MB_OK);

        // Cleared before the box shows, so an earlier click cannot answer it.
        messageBoxAnswer = null;
        yield return StartCoroutine(ShowPopup(box, "Panel - BlackMask(Clone)"));

        while (messageBoxAnswer == null)
        {
            yield return null;
        }

        ClosePopup();
        if (callback != null)
        {
            callback(messageBoxAnswer.Value);
        }
    }

    public void btnYes_Click()
    {
        messageBoxAnswer = true;
    }

    public void btnNo_Click()
    {
        messageBoxAnswer = false;
    }
}
