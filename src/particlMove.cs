/*
 * Pulls the particles of a star effect onto a UI target and adds the stars to the score after 1 s.
 * After 1.3 s it closes the effect, its mask and its parent.
 */
using UnityEngine;

public class particlMove : MonoBehaviour
{
    public ParticleSystem par;

    ParticleSystem.Particle[] arrPar;

    int arrCount;
    public RectTransform target;
    public float speed = 0.1f;
    float time_Particle;
    public GameObject maskObj;
    public int addStar;
    bool isAddStar;
    public UiControl UIManage;
    void Awake()
    {
        par = GetComponent<ParticleSystem>();
        SetTarget();
        // The buffer holds maxParticles, so GetParticles can copy every live particle.
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];

    }

    private void OnEnable()
    {
        time_Particle = 0;
        isAddStar = false;
    }

    void Update()
    {
        time_Particle += Time.deltaTime;
        if (time_Particle > 1.3f)
        {
            time_Particle = 0;
            enabled = false;
            gameObject.SetActive(false);
            maskObj.SetActive(false);
            transform.parent.gameObject.SetActive(false);
        }
        else if (time_Particle > 1f)
        {
            if (!isAddStar)
            {
                // isAddStar makes the stars count only once per enable.
                UIManage.AddStarNum(addStar);
                isAddStar = true;
            }
        }
        if (target && par && par.isPlaying)
        {
            arrCount = par.GetParticles(arrPar);

            // Particles simulate in the target's local space, so zero is the target itself. Each
            // frame closes a fraction speed of the gap: at 0.1, a distance of 10 units becomes 9,
            // then 8.1.
            for (int i = 0; i < arrCount; i++)
            {

                //目标替换对应坐标
                Vector3 targetPos = Vector3.zero;
                //将粒子的对应坐标，一点点靠近目标坐标，并赋给粒子的当前坐标
                arrPar[i].position = Vector3.Lerp(arrPar[i].position, targetPos, speed);

            }
            par.SetParticles(arrPar, arrCount);
        }
    }

    public void Play()
    {
        // Playing only when stopped means repeated calls do not restart a running effect.
        if (par.isStopped)
            par.Play(true);
    }

    public void SetTarget()
    {
        ParticleSystem.MainModule main = par.main;
        main.simulationSpace = ParticleSystemSimulationSpace.Custom;
        main.customSimulationSpace = target;
    }

    public void Play(RectTransform transform)
    {
        // The parameter shadows the component's transform; it becomes the new target before the
        // effect plays.
        target = transform;
        SetTarget();
        par.Play(true);
    }
}
