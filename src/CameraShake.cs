using System.Collections;
using UnityEngine;

/// <summary>
/// Jitters this object around its rest position for a short time, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float time = 0.3f;
    public float power = 0.1f;
    Vector3 rest;

    private void Awake()
    {
        rest = transform.position;
    }

    public void Shake()
    {
        StopAllCoroutines();
        StartCoroutine(Shaking());
    }

    IEnumerator Shaking()
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            transform.position = rest + new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            yield return null;
        }
        transform.position = rest;
    }
}
