/*
 * Energy changes only through SetEnergy, which stores the value and redraws the text, so Awake's
 * load, Update's refill and Use's spend all save at once. Save also flushes PlayerPrefs to disk.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match energy: refills one point every refill seconds (unscaled) up to max, kept in Data under
/// "Energy"; a new save starts full.
/// </summary>
public class EnergySystem : MonoBehaviour
{
    public int max = 20;
    public float refill = 60;
    public int energy;
    public RTLTextMeshPro energy_txt;
    [Header("-> Panel")]
    public GameObject root;
    public Button close_btn;
    float cashTime;

    private void Awake()
    {
        SetEnergy(Data.instance.GetInt("Energy", max));
    }

    private void Update()
    {
        if (energy >= max)
        {
            // At max the timer resets, so refilling starts from zero after the next spend.
            cashTime = 0;
            return;
        }
        cashTime += Time.unscaledDeltaTime;
        if (cashTime >= refill)
        {
            // Subtracting keeps the overshoot: with refill at 60 and 61.5 s gathered, 1.5 s
            // already count toward the next point.
            cashTime -= refill;
            SetEnergy(energy + 1);
        }
    }

    void SetEnergy(int _value)
    {
        energy = _value;
        Data.instance.SetInt("Energy", energy);
        energy_txt.text = energy + "/" + max;
    }

    public bool Use(int _value)
    {
        if (energy < _value)
            return false;
        SetEnergy(energy - _value);
        return true;
    }

    public void ShowPanel()
    {
        root.SetActive(true);
        close_btn.onClick.RemoveAllListeners();
        close_btn.onClick.AddListener(() => root.SetActive(false));
    }

    public void Save()
    {
        Data.instance.SetInt("Energy", energy);
        Data.instance.Save();
    }
}
