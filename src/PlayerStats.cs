/*
 * Tracks health, hunger and thirst, shows each as a bar fill amount and briefly tints a bar when
 * it rises or falls. Revive, called from Start and from the rewarded revive, refills all three and
 * starts a coroutine chain that drains hunger and thirst every autoDelay seconds. Once hunger or
 * thirst is at or below zero, further drains turn into damage. Health at or below zero calls Die,
 * which shows panelDie, disables the first-person controller and stops every coroutine, including
 * the drain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public Image barHealth;
    public Image barHunger;
    public Image barThirst;

    public float maxHealth = 100;
    public float maxHunger = 100;
    public float maxThirst = 100;

    public float autoHeal = 1;
    /// <summary>
    /// With the defaults, a tick every 2 s drains 0.5 hunger and 1 thirst. Thirst empties after 100
    /// ticks (200 s) and hunger after 200 ticks (400 s).
    /// </summary>
    public float autoHunger = 0.5f;
    public float autoThirst = 1;
    public float autoDamage = 0f;
    public float autoDelay = 2.0f;
    
    public GameObject panelDie;

    private float _currentHealth;
    private float _currentHunger;
    private float _currentThirst;

    public bool playerDead;
    // Start is called before the first frame update
    void Start()
    {
        playerDead = false;
        Revive();
    }

    // Receiving methods
    public void ReceiveThrist(float thirst)
    {
        // A positive value is reduced even past zero, for example 0.5 - 1 = -0.5. From then on,
        // each call deals the same amount as damage instead.
        if (_currentThirst > 0)
        {
            _currentThirst -= thirst;
            StartCoroutine(IndicationDecrease(barThirst));
        }
        else if (_currentThirst <= 0)
        {
            ReceiveDamage(thirst);
        }
        StatusBarsUpdate();
    }
    public void AddWater(float water)
    {
        // Clamped to maxThirst, so 90 + 20 gives 100, not 110; AddFood and AddHealth clamp the
        // same way.
        if (_currentThirst + water >= maxThirst)
        {
            _currentThirst = maxThirst;
        }
        else
        {
            _currentThirst += water;
        }
        StatusBarsUpdate();
    }

    public void ReceiveHunger(float hunger)
    {
        if (_currentHunger > 0)
        {
            _currentHunger -= hunger;
            StartCoroutine(IndicationDecrease(barHunger));
        }
        else if (_currentHunger <= 0)
        {
            ReceiveDamage(hunger);
        }
        StatusBarsUpdate();
    }
    public void AddFood(float food)
    {
        if (_currentHunger + food >= maxHunger)
        {
            _currentHunger = maxHunger;
        }
        else
        {
            _currentHunger += food;
        }
        StatusBarsUpdate();
    }

    public void ReceiveDamage(float damage)
    {
        if (_currentHealth > 0)
        {
            _currentHealth -= damage;
        }
        StatusBarsUpdate();
        StartCoroutine(IndicationDecrease(barHealth));

        // Checked after the subtraction, so a hit that takes health to or below zero (5 - 10 = -5)
        // kills in the same call.
        if (_currentHealth <= 0)
        {
            Die();
        }
    }
    public void AddHealth(float health)
    {
        if (_currentHealth + health >= maxHealth)
        {
            _currentHealth = maxHealth;
        }
        else
        {
            _currentHealth += health;
        }
        StatusBarsUpdate();
    }

    public void Heal(float health, float food, float water)
    {
        AddHealth(health);
        AddFood(food);
        AddWater(water);
        
        // Only bars that received a positive amount flash.
        if (health > 0)
        {
            StartCoroutine(IndicationIncrease(barHealth));
        }

        if (food > 0)
        {
            StartCoroutine(IndicationIncrease(barHunger));
        }

        if (water > 0)
        {
            StartCoroutine(IndicationIncrease(barThirst));
        }
    }

    void StatusBarsUpdate()
    {
        // fillAmount is the fraction of the maximum, so 40 of 100 health fills 0.4 of the bar.
        barHealth.fillAmount = _currentHealth / maxHealth;
        barHunger.fillAmount = _currentHunger / maxHunger;
        barThirst.fillAmount = _currentThirst / maxThirst;
    }

    void Die()
    {
        playerDead = true;
        
        panelDie.SetActive(true);
        
        gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
        // This also ends AutomaticBars, so stats stop draining while dead until Revive starts the
        // chain again.
        StopAllCoroutines();
    }

    public void Revive()
    {
        panelDie.SetActive(false);
        
        gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
        // The player moves to (1, 1, 1) on every revive, including the first one from Start.
        gameObject.transform.position = Vector3.one;
        _currentHealth = maxHealth;
        _currentHunger = maxHunger;
        _currentThirst = maxThirst;

        if (playerDead)
        {
            playerDead = false;
        }
        // Starts the drain chain; the StopAllCoroutines call in Die is what ends a previous chain.
        StartCoroutine(AutomaticBars());
    }

    IEnumerator AutomaticBars()
    {
        ReceiveHunger(autoHunger);
        ReceiveThrist(autoThirst);
        yield return new WaitForSeconds(autoDelay);
        // Restarts itself instead of looping, so stopping this component's coroutines ends it.
        StartCoroutine(AutomaticBars());
    }

    IEnumerator IndicationDecrease(Image objectToIndicate)
    {
        // Hue 0 at low saturation gives a pale red tint for 0.1 s; the increase flash uses hue
        // 0.45, a pale green-cyan.
        objectToIndicate.color = Color.HSVToRGB(0, 0.35f, 1);
        yield return new WaitForSeconds(0.1f);
        objectToIndicate.color = Color.white;
    }

    IEnumerator IndicationIncrease(Image objectToIndicate)
    {
        objectToIndicate.color = Color.HSVToRGB(0.45f, 0.35f, 1);
        yield return new WaitForSeconds(0.1f);
        objectToIndicate.color = Color.white;
    }

    private void ShowAds()
    {
        AdsManager.instance.ShowInterstitial();
        Analytics.instance.LogEvent("ShowAds", "Revive");
        Debug.Log("Revive - Ads");
    }
}
