/*
 * Shows a weapon's saved upgrade level as a rim color on its material. On each enable, RenkBelirle
 * reads the level, zeroes the animated float property and sets the rim color. From level 4 up it
 * also starts Effect, which pulses that float in an endless loop. Changes go to the shared
 * material, so every renderer using that material shows them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeMaterialEffect : MonoBehaviour
{

    public int weaponIndex;
    public string propertyName;
    public float[] floatValues;
    private int currentIndex;
    private int nextIndex;
    public float time=2;//dalga sayisi
    private float timer;
    private float value;

    public Material gunMaterial;
    private float floatTemp;
    bool bekledi;
    int silahLevel;

    void Awake()
    {
        gunMaterial = GetComponent<Renderer>().sharedMaterial;
        nextIndex = (currentIndex + 1) % floatValues.Length;
    }
    void OnEnable()
    {
        RenkBelirle();
    }
    /// <summary>
    /// Per cycle, 20 steps of +0.2 every 0.05 s lift the value from 0 to 4 in about 1 s, and 20
    /// more steps lower it again. The value is then set to exactly 0, and after 2 s a new copy of
    /// the coroutine starts.
    /// </summary>
    IEnumerator Effect()
    {
        for (int i = 0; i < 20; i++)
        {
            value += 0.2f;
            gunMaterial.SetFloat(propertyName, value);
            yield return new WaitForSeconds(0.05f);
        }
        
        for (int i = 0; i < 20; i++)
        {
            value -= 0.2f;
            gunMaterial.SetFloat(propertyName, value);
            yield return new WaitForSeconds(0.05f);
        }
        gunMaterial.SetFloat(propertyName,0);
        yield return new WaitForSeconds(2f);
        StartCoroutine(Effect());

    }
    void RenkBelirle()
    {
        value = 0;
        nextIndex = (currentIndex + 1) % floatValues.Length;
        gunMaterial.SetFloat(propertyName, 0);
        // An unsaved key, such as "SilahSeviye3" for weaponIndex 3, yields level 0.
        silahLevel = PlayerPrefs.GetInt("SilahSeviye" + weaponIndex, 0);

        // Levels 0 to 3 get a transparent rim and no pulse; levels outside 0 to 10 match no branch
        // and keep the material's previous rim color.
        if (silahLevel == 0 || silahLevel == 1 || silahLevel == 2 || silahLevel== 3)
        {
            gunMaterial.SetColor("_RimColor", new Color(1f, 1f, 1f, 0));
        }
        else if (silahLevel == 4)
        {
            gunMaterial.SetColor("_RimColor", new Color(1f, 1f, 1f, 0.4f));
            StartCoroutine(Effect());
        }
        else if (silahLevel == 5)
        {
            gunMaterial.SetColor("_RimColor", new Color(1f, 0.6f, 0f, 0.4f));
            StartCoroutine(Effect());
        }
        else if (silahLevel == 6)
        {
            gunMaterial.SetColor("_RimColor", new Color(0.94f, 0.6f, 0f, 0.4f));
            StartCoroutine(Effect());
        }
        else if (silahLevel == 7)
        {
            gunMaterial.SetColor("_RimColor", new Color(0.47f, 0.92f, 0.11f, 0.4f));
            StartCoroutine(Effect());
        }
        else if (silahLevel == 8)
        {
            gunMaterial.SetColor("_RimColor", new Color(0.26f, 0.42f, 0.94f, 0.4f));
             StartCoroutine(Effect());
        }
        else if (silahLevel == 9)
        {
            gunMaterial.SetColor("_RimColor", new Color(0.4f, 1f, 0.6f, 0.4f));
            StartCoroutine(Effect());
        }
        else if (silahLevel == 10)
        {
            gunMaterial.SetColor("_RimColor", new Color(0.94f, 0f, 0f, 0.4f));
            StartCoroutine(Effect());
        }
    }
}
