/*
 * Shows an incoming character: StartSpeak sets one of three animator flags and the facing, then
 * Speaking types a short line of symbols.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterIncoming : MonoBehaviour {
    public Text DialogText;
    public GameObject Character;
    private string[] mCharacters = { "@", "#", "%", "$", "&", "*" };
    private Animator mAnimator;
    /// <summary>
    /// All three flags are cleared first so only the one for this type stays set; Chitler mirrors
    /// the object and the text with an x scale of -1, and the soldiers restore 1.
    /// </summary>
    public void StartSpeak(IncomingType type) {
        if (mAnimator == null) mAnimator = Character.GetComponent<Animator>();
        mAnimator.SetBool("Angry", false);
        mAnimator.SetBool("Speak", false);
        mAnimator.SetBool("Boss", false);
        switch (type) {
            case IncomingType.Chitler: 
                mAnimator.SetBool("Boss", true);
                DialogText.gameObject.transform.localScale = gameObject.transform.localScale = new Vector3(-1f, 1f, 1f); 
                break;
            case IncomingType.AngrySoldier:
                mAnimator.SetBool("Angry", true);
                DialogText.gameObject.transform.localScale = gameObject.transform.localScale = new Vector3(1, 1, 1);
                break;
            case IncomingType.SpeakSoldier:
                mAnimator.SetBool("Speak", true);
                DialogText.gameObject.transform.localScale = gameObject.transform.localScale = new Vector3(1, 1, 1);
                break;}
        StartCoroutine(Speaking());
    }
    IEnumerator Speaking() {
        DialogText.text = "";
        // Realtime waits keep the text typing even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.2f);
        // Adds one of the six symbols every 0.1 seconds until there are five, then ends with "?"
        // or "!" at equal chance.
        while (DialogText.text.Length < 5) {
            DialogText.text += mCharacters[Random.Range(0, mCharacters.Length)];
            yield return new WaitForSecondsRealtime(0.1f);
        }
        DialogText.text += Random.Range(0, 2) == 0 ? "?" : "!";
    }
}
