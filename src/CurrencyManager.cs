/*
 * Empty Unity component whose Start and Update callbacks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class CurrencyManager : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
