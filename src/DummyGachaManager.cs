using UnityEngine;


/// <summary>
/// Singleton that only holds scene references for the draw effects; it has no logic of its own.
/// </summary>
public class DummyGachaManager : ManagerBase<DummyGachaManager>
{

    public GameObject SausageGachaCamera;
    public CameraShake cameraShake;
    public Animator fallingSausage;
    public GameObject smokeParticle;

    public override void Init()
    {
    }

    public override void InitFinished()
    {

    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
