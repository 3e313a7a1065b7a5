/*
 * Queues toast messages and shows them one at a time. Messages are created under storeAnchor, and
 * PopMessage moves the oldest to displayAnchor, plays the pop animation and its PopSound, and
 * waits a second before the next. Half a second after the queue empties, the shown message is
 * destroyed. The delayed overloads create a helper object that calls an immediate overload later.
 * For the first half second after Awake nothing pops; WaitTime then starts on any messages queued
 * meanwhile.
 */
using UnityEngine;
using System.Collections;

public class ToasterMessage : MonoBehaviour
{
		public static ToasterMessage Instance;

		public Transform storeAnchor;
		public Transform displayAnchor;

		public GameObject simpleMsgObj;
		public GameObject imgMsgObj;

		public Animator anim;

		bool isPoped;
		bool waiting = true;

		void Awake ()
		{
				waiting = true;
				StartCoroutine (WaitTime ());
		}

		void OnEnable ()
		{
				// Instance is set on each enable, so it points to the toaster enabled most
				// recently.
				Instance = this;
		}

		IEnumerator WaitTime ()
		{
				yield return new WaitForSeconds (0.5f);
				waiting = false;

				if (storeAnchor.childCount > 0) {
						StopAllCoroutines ();
						StartCoroutine (PopMessage ());
				}
		}

		public void SetSimpleMessage (string msg, string soundName = "")
		{
				GameObject newObj = Instantiate (simpleMsgObj, storeAnchor.position, Quaternion.identity);
				MsgSimpleText uiMsg = newObj.GetComponent<MsgSimpleText> ();

				uiMsg.Init (msg, soundName);

				SetObject (uiMsg.transform);
		}

    public void SetSimpleMessage(string msg, float delayTime, bool isRealTime = false, string soundName = "")
    {
        GameObject newObj = new GameObject ("newMsg");
        MsgSimpleTextDelayed uiMsg = newObj.AddComponent<MsgSimpleTextDelayed>();
        uiMsg.Init(delayTime, msg, soundName, isRealTime);
    }

    public void SetImageMessage(Sprite spr, string msg, string soundName = "")
    {
        GameObject newObj = Instantiate(imgMsgObj, storeAnchor.position, Quaternion.identity);
        ImgMsgText uiMsg = newObj.GetComponent<ImgMsgText>();

        uiMsg.Init(spr, msg, soundName);

        SetObject(uiMsg.transform);
    }

    public void SetImageMessage(Sprite spr, string msg, float delayTime, bool isRealTime, string soundName = "")
    {
        GameObject newObj = new GameObject("newMsg");
        ImgMsgTextDelayed uiMsg = newObj.AddComponent<ImgMsgTextDelayed>();
        uiMsg.Init(delayTime, spr, msg, soundName, isRealTime);
    }

    public void SetObject(Transform messageObj)
    {
        // With four messages already waiting, the oldest is dropped. DestroyImmediate takes it out
        // of the child count before the new one is added, so SetObject never leaves more than four
        // waiting.
        if (storeAnchor.childCount > 3)
            DestroyImmediate(storeAnchor.GetChild(0).gameObject);

        messageObj.SetParent(storeAnchor);
        messageObj.SetAsLastSibling();
        messageObj.localPosition = Vector3.zero;
        messageObj.localScale = Vector3.one;

        // A running pop loop picks up new messages from storeAnchor by itself. The object is
        // activated first because a coroutine cannot start on an inactive object.
        if (!isPoped && !waiting)
        {
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(PopMessage());
        }
    }

    IEnumerator PopMessage()
    {
        while (storeAnchor.childCount > 0)
        {
            transform.SetAsLastSibling();

            for (int i = displayAnchor.childCount - 1; i >= 0; i--)
            {
                Destroy(displayAnchor.GetChild(i).gameObject);
            }

            Transform message = storeAnchor.GetChild(0);
            message.SetParent(displayAnchor);

            message.localPosition = Vector3.zero;
            message.localScale = Vector3.one;

            isPoped = true;
            anim.Play("pop", 0, 0f);

            message.SendMessage("PopSound", SendMessageOptions.DontRequireReceiver);

            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
        }
        // isPoped clears before the final wait, so a message arriving now starts a new loop; its
        // StopAllCoroutines ends this one before it destroys the shown message.
        isPoped = false;

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        for (int i = displayAnchor.childCount - 1; i >= 0; i--)
        {
            Destroy(displayAnchor.GetChild(i).gameObject);
        }
    }

}
