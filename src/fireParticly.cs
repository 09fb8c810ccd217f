/*
 * Runs a water cannon that sprays in 2 s bursts. On enable it measures the distance along its up
 * axis to the first collider on layers 8, 9 or 11. CountTimeWaterDestroy toggles the emission rate
 * between 40 and 0 every 2 s. FireWaterParticle follows each toggle, showing or hiding the splash
 * object at the hit point after the time particles need to cover that distance. A particle hit on
 * the player marks the player dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fireParticly : MonoBehaviour
{
    private ParticleSystem particle_Pao;
    private int waterFireNone;
    private int TempFireNum;
    public GameObject waterAni_Pao;
    private float waitTime_Ray;
    private RaycastHit2D ray_Pao;
    private Vector2 DirRay_Pao;
    private float distance_TargetRay;
    private int waterFireNum = 40;
    private bool NewDestroyFire;
    private Vector2 TempTrargetPoint;
    private Vector2 OldTrargetPoint;
    private bool isPlayerDie;
    LayerMask layer_Ray = 1 << 8 | 1 << 9 | 1 << 11;
    private bool destroyFire = true;
    public  bool isNeedActive;
    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        waterAni_Pao.SetActive(false);
        particle_Pao = gameObject.GetComponent<ParticleSystem>();
        particle_Pao.Play();
        DirRay_Pao = transform.up;
        ray_Pao = Physics2D.Raycast(transform.position, DirRay_Pao, 500, layer_Ray);
        if (ray_Pao.collider)
        {
            distance_TargetRay = ray_Pao.distance;
            Debug.Log(ray_Pao.collider.gameObject.name + "ssssssssssssssssssssssssss");
        }
        StartCoroutine("CountTimeWaterDestroy");
        StartCoroutine("FireWaterParticle");
    }

    IEnumerator CountTimeWaterDestroy()
    {
        float Time_Destroy = 0;
        while (true)
        {
            Time_Destroy += Time.deltaTime;
            if (Time_Destroy > 2f)
            {
                Time_Destroy = 0;
                ChangeBoolDestroy();

            }
            yield return null;
        }
    }

    void ChangeBoolDestroy()
    {
        TempFireNum = waterFireNum;
        // Swapping with waterFireNone, which starts at 0, alternates the rate 40, 0, 40.
        // NewDestroyFire flips with it so FireWaterParticle can see the change.
        waterFireNum = waterFireNone;
        waterFireNone = TempFireNum;
        NewDestroyFire = !NewDestroyFire;
        ParticleSystem.EmissionModule em = particle_Pao.emission;
        em.rateOverTime = waterFireNum;
    }

    IEnumerator FireWaterParticle()
    {
        ParticleSystem.MainModule main = particle_Pao.main;
        float Speed_particle_Pao = 15;
        // This is the time particles at 15 units per second need to reach the target: a distance
        // of 30 units gives 2 s.
        waitTime_Ray = distance_TargetRay / Speed_particle_Pao;
        bool IsOpen1True = false;
        bool IsOpen2True = false;
        while (true)
        {
            if (destroyFire != NewDestroyFire)
            {
                destroyFire = NewDestroyFire;
                // Turning emission off (rate 0) hides the splash after the travel delay, and
                // turning it on shows it after the same delay, so the splash follows the last
                // particles to arrive.
                if (destroyFire && !IsOpen1True)
                {
                    IsOpen1True = true;
                    yield return new WaitForSeconds(waitTime_Ray);
                    waterAni_Pao.SetActive(false);
                    IsOpen1True = false;
                }
                else if (!IsOpen2True)
                {
                    if (isNeedActive)
                    {
                        // With isNeedActive, the distance is measured again before each splash and
                        // 0.1 s is added, so the splash goes where the ray hits now.
                        ray_Pao = Physics2D.Raycast(transform.position, DirRay_Pao, 500, layer_Ray);
                        distance_TargetRay = ray_Pao.distance;
                        waitTime_Ray = distance_TargetRay / Speed_particle_Pao + 0.1f;
                    }
                    yield return new WaitForSeconds(waitTime_Ray);
                    waterAni_Pao.transform.position = ray_Pao.point;
                    waterAni_Pao.SetActive(true);
                    IsOpen2True = false;
                }

            }

            yield return null;
        }
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag == "Player" && !isPlayerDie)
        {
            isPlayerDie = true;
            Debug.Log("打中了");
            // Making the player's collider a trigger stops its box from colliding, and unparenting
            // detaches it from any platform it rides.
            other.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            other.gameObject.transform.SetParent(null);
            HeroMove.Die = true;
            // isPlayerDie blocks repeat hits; after 0.6 s ChangeDie clears it, so a later hit
            // counts again.
            Invoke("ChangeDie", 0.6f);
        }
    }

    public void ChangeDie()
    {
        isPlayerDie = false;
    }
}
