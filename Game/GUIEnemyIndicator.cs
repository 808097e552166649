/*
 * Keeps a screen-space marker on one enemy. Each frame it projects the enemy's indicator point
 * through the gun camera, clamps it to the screen edges and turns it toward the off-screen side.
 * Damage events from the enemy switch the marker from a pointer to a health slider and ask the
 * indicator manager for floating damage text. When the enemy dies, the marker unhooks its handler
 * and deactivates itself so it can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIEnemyIndicator : MonoBehaviour
{
    public GameObject Pointer;
    public Slider HealthSlider;

    private Camera mCamera;
    private Enemy mEnemy;
    private bool mOutOfScreen = false;
    private bool mGetDamage = false;

    public void DisableIndicator()
    {
        Pointer.SetActive(false);
        // Pairs with the subscription in EnableIndicator, so a reused indicator stops receiving
        // damage from its previous enemy.
        mEnemy.OnDamaged -= OnDamaged;
        gameObject.SetActive(false);
    }

    public void EnableIndicator(Enemy enemy)
    {
        // Reset so that a recycled indicator starts by showing the pointer rather than the health
        // slider.
        mGetDamage = false;
        gameObject.SetActive(true);
        if (mCamera == null)
        {
            mCamera = GunManager.Instance.GunCamera;
        }
        mEnemy = enemy;
        HealthSlider.value = 1;
        mEnemy.OnDamaged += OnDamaged;
    }

    // Update is called once per frame
    void Update()
    {
        if(!mEnemy.IsAlive())
        {
            DisableIndicator();
            return;
        }
        UpdateScreenPosition(mEnemy.IndictorTransform);
        // The pointer shows while the enemy is off screen or has not yet been damaged. The slider
        // shows only while it is on screen after damage.
        Pointer.SetActive(mOutOfScreen|| !mGetDamage);
        HealthSlider.gameObject.SetActive(!mOutOfScreen && mGetDamage);
    }

    private void OnDamaged(Number damage, AttackEffect attackEffect)
    {
        mGetDamage = true;
        if (!mOutOfScreen)
        {
            GUIEnemyIndicatorManager.Instance.ShowDamageText(damage, attackEffect, transform.position);
        }
        // Example: 30 of 120 health sets the slider to 0.25.
        HealthSlider.value = (float)((double)mEnemy.CurrentHealth / mEnemy.MaxHealth);
    }

    public void UpdateScreenPosition(Transform tr)
    {
        Vector3 vec = mCamera.WorldToScreenPoint(tr.transform.position);
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        var ValueX = vec.x;
        var ValueY = vec.y;
        mOutOfScreen = false;
        // Checks run in order and later ones overwrite the rotation, so at a corner the vertical
        // edge wins. A point past the right edge and above the top ends with rotation -180.
        if (ValueX <= 0)
        {
            transform.localRotation = Quaternion.AngleAxis(-90f,Vector3.forward);
            ValueX = 0;
            mOutOfScreen = true;
        }
        if (ValueX >= screenWidth)
        {
            transform.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
            ValueX = screenWidth;
            mOutOfScreen = true;
        }
        if (ValueY >= screenHeight)
        {
            transform.localRotation = Quaternion.AngleAxis(-180f, Vector3.forward);
            ValueY = screenHeight;
            mOutOfScreen = true;
        }
        if (ValueY <= 0)
        {
            transform.localRotation = Quaternion.AngleAxis(0f, Vector3.forward);
            ValueY = 0;
            mOutOfScreen = true;
        }
        if (!mOutOfScreen)
        {
            transform.localRotation = Quaternion.AngleAxis(0f, Vector3.forward);
        }
        
         
        transform.position = new Vector3(ValueX, ValueY, 0);
    }
}
