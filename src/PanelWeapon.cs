/*
 * Switches weapons: ButtonTakeWeapon deactivates every weapon in _weaponButtons, activates the one
 * at weaponId and puts its sprite on the action button image. As a result, at most one weapon
 * object is active at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWeapon : MonoBehaviour
{
    [System.Serializable]
    public struct WeaponButtons
    {
        public GameObject weaponGameObject;
        public Sprite spriteButton;
    }

    [SerializeField] private Image _imageButtonAction;
    [SerializeField] private WeaponButtons[] _weaponButtons;

    public void ButtonTakeWeapon(int weaponId)
    {
        DisableAllWeapons();
        _weaponButtons[weaponId].weaponGameObject.SetActive(true);
        _imageButtonAction.sprite = _weaponButtons[weaponId].spriteButton;
    }

    void DisableAllWeapons()
    {
        for (int i = 0; i < _weaponButtons.Length; i++)
        {
            _weaponButtons[i].weaponGameObject.SetActive(false);
        }
    }
}
