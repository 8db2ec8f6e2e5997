/*
 * Starts an item at zero scale with its UI_Item disabled, then grows it by 0.2 on each axis every
 * _delay seconds while scale x is at most 1. Once the loop ends, UI_Item is enabled again, so the
 * item only works once fully grown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemGrower : MonoBehaviour
{
    [SerializeField] private float _growCoeficient = 0.2f;
    [SerializeField] private float _delay = 10f;

    private void Start()
    {
        gameObject.transform.localScale = Vector3.zero;
        Debug.Log(gameObject.transform.localScale);
        gameObject.GetComponent<UI_Item>().enabled = false;
        StartCoroutine(GrowTimer());
    }

    IEnumerator GrowTimer()
    {
        while (gameObject.transform.localScale.x <= 1f)
        {
            Debug.Log("Growing");
            yield return new WaitForSeconds(_delay);
            gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
            Debug.Log(gameObject.transform.localScale);
        }
        gameObject.GetComponent<UI_Item>().enabled = true;
    }
}
