/*
 * Plays camera shake animations: a "Shack" trigger whenever base health drops during the Game
 * scene, and a "Kill" trigger through the static EnemyKilled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    /// <summary>
    /// Static so EnemyKilled needs no instance; it holds the Animator of the last CameraShake to
    /// wake.
    /// </summary>
    static Animator mShackAnimator;
    void Awake() {
        mShackAnimator = GetComponent<Animator>();
        GameManager.OnScensChanged += OnScensChanged;
    }
    private void OnScensChanged(Scenes scenes) {
        if (scenes == Scenes.Game) {
            GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        }
        else {
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
        }
    }
    private void OnBaseHealthChanged(Number currentHealth, Number lastHealth) {
        if (currentHealth < lastHealth) {
            Shake();
            }
    }
    void Shake() {
        mShackAnimator.SetTrigger("Shack");
    }
    public static void EnemyKilled() {
        mShackAnimator.SetTrigger("Kill");
    }
}
