/*
 * Lets the player drag a piece of food with the pointer and throw it. Init must run first; until
 * then Update does nothing. While the button is held, the food tracks the pointer. On release, a
 * Rigidbody is added and pushed along the recent drag direction, and wasForceAppiled stops any
 * further drag or throw. Separately, StartFoodDisapearOnNextEnable arms a two-step hiding of the
 * food parts, which runs the next time the object is enabled.
 */
using System;
using System.Collections;
using UnityEngine;


public class FoodObject : MouseFollower
{
    public ConsumableType consumableType;
    [HideInInspector]
    public int restoreHungerPower;
    Action onHit;
    public float throwPower = 100;
    public float forwardPower = 1.9f;
    public float decreaseY = 0.5f;
    Vector3 dragStartPosition = Vector3.zero;
    bool wasForceAppiled;
    private float timeStart;
    public Vector3 prefabRotation;

    public float[] disapearTimes;
    bool foodInitialized;
    bool disapear;
    public GameObject[] foodParts;
    public ParticleSystem FoodParticles;

    /// <summary>
    /// The direction is the pointer movement since dragStartPosition, which Update resamples about
    /// every 0.08 s, so only the last moment of the drag counts. It is normalized, so drag speed
    /// does not change the force. It is then adjusted by forwardPower and decreaseY, scaled by
    /// throwPower and turned by the camera's Y rotation.
    /// </summary>
    void ApplyForceToFood()
    {
        Vector3 force = Input.mousePosition - dragStartPosition;
        force.Normalize();

        force = Quaternion.Euler(0,RoomManager.instance.cameraYRot(),0) * (throwPower * ((force.WithZ(forwardPower).MulY(decreaseY))));

        Rigidbody body = gameObject.AddComponent<Rigidbody>();
        body.AddForce(force);
        wasForceAppiled = true;
        // The callback triggers the pet's Hungry animation, puts one item of this consumable type
        // back into the player's data and rebuilds the current room's UI.
        gameObject.AddComponent<DestroyMe>().Init(0.8f, delegate
                {
                Animator animator = GameObject.FindObjectOfType<PetInfo>().GetComponent<Animator>();
                animator.SetTrigger("Hungry");
                DataManager.Instance.playerData.AddConsumable(consumableType, 1);
                RoomManager.instance.getCurrentRoom().ReinitializeUI();
                });
    }
    Vector3 savedPosition;
    public void Init(ConsumableType type,int restoreHungerPower, Vector3 orginalPosition,Action onHit)
    {
        this.consumableType = type;
        this.onHit = onHit;
        savedPosition = orginalPosition;
        prefabRotation = transform.eulerAngles;
        this.restoreHungerPower = restoreHungerPower;
        foodInitialized = true;
    }
    public void setOriginalPosition()
    {
        transform.localPosition = savedPosition;
    }
    public void OnHit()
    {
        if(onHit != null)
            onHit();
    }
        /// <summary>
        /// Does not call base.Update, so the food follows the pointer only while the button is held
        /// and before the throw.
        /// </summary>
        public override void Update()
    {
        if (!foodInitialized)
            return;
        if (Time.time - timeStart > 0.08f)
        {
            dragStartPosition = Input.mousePosition;
            timeStart = Time.time;
        }
        if (Input.GetMouseButtonDown(0))
        {
            timeStart = Time.time;
            dragStartPosition = Input.mousePosition;
        }
        if (Input.GetMouseButton(0) && !wasForceAppiled)
        {
            transform.position = getTouchPosition();
        }
        else if (Input.GetMouseButtonUp(0) && !wasForceAppiled)
        {
            ApplyForceToFood();
        }
    }

    /// <summary>
    /// Particle emission is switched on in every case. The hiding is armed only when there are at
    /// least two times and two parts, since MakeFoodDisapear reads indexes 0 and 1.
    /// </summary>
    public void StartFoodDisapearOnNextEnable()
    {
        var emission = FoodParticles.emission;
        
        emission.enabled = true;
        if(disapearTimes.Length < 2 || foodParts.Length < 2)
        {
            disapear = false;
            return;
        }
        disapear = true;
    }

    /// <summary>
    /// Example: disapearTimes of 0.5 and 1 hide the first part 0.5 s after enabling and the second
    /// 1.5 s after; further entries are not used.
    /// </summary>
    public IEnumerator MakeFoodDisapear()
    {
        yield return new WaitForSeconds(disapearTimes[0]);
        foodParts[0].SetActive(false);
        yield return new WaitForSeconds(disapearTimes[1]);
        foodParts[1].SetActive(false);
    }

    /// <summary>
    /// disapear is never cleared here, so once armed the sequence runs again on every later enable.
    /// </summary>
    void OnEnable()
    {
        if(disapear)
        {
            StartCoroutine(MakeFoodDisapear());
        }
    }
}
