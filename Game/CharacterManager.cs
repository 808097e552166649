/*
 * Static access to one Animator, set in Awake, whose integer "State" parameter is set from a
 * CharacterState.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
    static Animator mAnimator;
    public static void ChangeState(CharacterState state) {
        mAnimator.SetInteger("State", (int)state);
    }
    private void Awake() {
        mAnimator = GetComponent<Animator>();
    }
}
