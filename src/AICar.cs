/*
 * Drives an AI opponent car across a NavMesh by repeatedly setting a NavMeshAgent destination. It
 * either wanders to a random NavMesh point or chases another car picked by the cars controller,
 * and switches between the two on arrival or when a random follow timer runs out. Start sets up
 * the flag, name label and lives, and BeginGame must give the first destination before any
 * steering happens. Collisions stop and disable the agent, and FixedUpdate turns it back on on its
 * next pass.
 */
using UnityEngine;
using UnityEngine.AI;

public class AICar : Car
{
    [Header("信息组件")]
    public GameObject infoGameObject;

    [Header("名字组件")]
    public GameObject nameGameObject;
    [Header("国家组件")]
    public GameObject conutryGameObject;
    [Header("ai行动改变最小时间")]
    public int aiFollowMin = 2;
    [Header("ai行动改变最大时间")]
    public int aiFollowMax = 5;
    [Header("ai追随目标的概率")]
    public float aiFollowProbability = 0.2f;

    private GameObject target = null;
    private NavMeshAgent navMeshAgent;
    /// <summary>
    /// Negative infinity marks "no destination yet". FixedUpdate logs an error and skips steering
    /// until BeginGame replaces it.
    /// </summary>
    private Vector3 targetPosition = Vector3.negativeInfinity;
    /// <summary>
    /// Seconds spent following the current target. When it reaches nextAiFollowTime, a new move is
    /// chosen.
    /// </summary>
    private float aiFollowTime = 0f;
    private float nextAiFollowTime = 0f;
    private AICarMoveType nextAiMoveType;

    protected override void Start()
    {
        base.Start();
        CarLevelItem level = CarLevelItem.GetCarLevel(SaveManager.Instance.playerLevel);
        if (level != null)
        {
            // The level's probability replaces the inspector value only when a level entry exists
            // for the player's level.
            aiFollowProbability = level.aiprobability;
        }
        // The integer overload of Random.Range excludes the maximum, so 2 and 5 give 2, 3 or 4
        // seconds.
        nextAiFollowTime = Random.Range(aiFollowMin, aiFollowMax);
        transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
        SpriteRenderer spriteRenderer = conutryGameObject.GetComponent<SpriteRenderer>();
        Sprite sprite = null;
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason) {
            // Range(0, 10) gives 0 to 9, and 7 of those values pass, so 70% of cars get that flag.
            // The rest keep a null sprite, which clears the renderer.
            if (UnityEngine.Random.Range(0, 10) >= 3)
            {
                sprite = Resources.Load<Sprite>("UI/Guoqi/1000");
            }
            conutryGameObject.transform.localScale = new Vector3(2, 2, 2);
        }
        else
        {
            // Half the cars try to show the player's country. If that load returns null, the car
            // falls back to its own country. On success, the car's Country is rewritten so its
            // data matches the flag.
            if (Random.Range(0,10) >= 5)
            {
                sprite = Resources.Load<Sprite>("UI/Guoqi/" + GameManager.Instance.PlayerCountryCode);
            }
            if (sprite == null)
            {
                sprite = Resources.Load<Sprite>("UI/Guoqi/" + carInfoItem.Country);
            }
            else
            {
                carInfoItem.Country = GameManager.Instance.PlayerCountryCode;
            }
        }
        spriteRenderer.sprite = sprite;

        TextMesh textMesh = nameGameObject.GetComponent<TextMesh>();
        textMesh.text = carInfoItem.Name;
        navMeshAgent = gameObject.GetComponent<NavMeshAgent>();

        // For example, an aiRevive of 0.3 lets the values 0 to 29 of 100 pass, so 30% of cars
        // start with two lives.
        leftLife = Random.Range(0, 100) < GameConfig.aiRevive * 100 ? 2 : 1;

        PlayerCar.fs_AiUp(gameObject);
    }

    public override void BeginGame()
    {
        base.BeginGame();
        targetPosition = RandomPointFromNavMesh(transform.position, 1);
    }
    void FixedUpdate()
    {
        // The checks run in priority order, and each one returns early, so only one behaviour runs
        // per physics step.
        if (willDie)
        {
            Car_Test();
            return;
        }
        if (GameManager.Instance.gameMode == GameMode.GameModeArena1 && GameManager.Instance.timeUp)
        {
            navMeshAgent.enabled = false;
            rb.velocity = Vector3.zero;
            return;
        }
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason && GameManager.Instance.timeUp)
        {
            navMeshAgent.enabled = false;
            rb.velocity = Vector3.zero;
            return;
        }
        if (GameManager.Instance.gameState == GameState.GameStateReadying || GameManager.Instance.gameState == GameState.GameStateNone)
        {
            navMeshAgent.enabled = false;
            return;
        }
        if (carsController.cars.Count == 1)
        {
            navMeshAgent.enabled = false;
            VictoryUpdate();
            return;
        }
        if (disableAuto)
        {
            Car_Test();
            return;
        }
        if (targetPosition.Equals(Vector3.negativeInfinity))
        {
            Debug.LogError("target invail!!!");
            return;
        }
        // The agent is re-enabled here after collisions, game states or time-up turned it off.
        if (!navMeshAgent.enabled)
        {
            navMeshAgent.enabled = true;
            navMeshAgent.acceleration = 800;
            navMeshAgent.angularSpeed = 400;
        }
        navMeshAgent.speed = currentSpeed;
        // A new move is chosen when the car has reached its point, or when the follow timer has
        // expired while chasing a live target reference.
        if (pathComplete() || (nextAiMoveType == AICarMoveType.AICarMoveTypeFollow && target != null && aiFollowTime >= nextAiFollowTime))
        {
            aiFollowTime = 0;
            // For example, a probability of 0.2 means 20 of the 100 values choose following.
            nextAiMoveType = Random.Range(0, 100) < aiFollowProbability * 100 ? AICarMoveType.AICarMoveTypeFollow : AICarMoveType.AICarMoveTypeRandom;
            if (nextAiMoveType == AICarMoveType.AICarMoveTypeFollow)
            {
                target = carsController.getOtherTarget(gameObject);
                nextAiFollowTime = Random.Range(aiFollowMin, aiFollowMax);
            }
            else
            {
                targetPosition = RandomPointFromNavMesh(transform.position, 1);
            }
        }

        // With three or fewer live cars, wandering cars are forced to chase. The chase target is
        // refreshed if it is missing or dying.
        if (nextAiMoveType != AICarMoveType.AICarMoveTypeFollow && carsController.LiveCarCount() <= 3)
        {
            if (target == null || target.GetComponent<Car>().GetWillDie())
            {
                target = carsController.getOtherTarget(gameObject);
            }
            aiFollowTime = 0;
            nextAiMoveType = AICarMoveType.AICarMoveTypeFollow;
        }

        if (nextAiMoveType == AICarMoveType.AICarMoveTypeFollow && target != null)
        {
            // While the target is dying, the car keeps heading for the target's last recorded
            // position.
            if (!target.GetComponent<Car>().GetWillDie())
            {
                targetPosition = target.transform.position;
            }
            aiFollowTime += Time.deltaTime;
        }
        navMeshAgent.SetDestination(targetPosition);
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // The label cancels the car's yaw and takes the camera's pitch so it faces the view.
        infoGameObject.transform.localRotation = Quaternion.Euler(Camera.main.transform.rotation.eulerAngles.x, -this.transform.rotation.eulerAngles.y, 0);
        // Dividing by the car's scale keeps the label's world size at 0.5. For a car at scale 2,
        // the local scale is 0.25 and the height is (2 - 0.5) * 2.8 = 4.2.
        infoGameObject.transform.localScale = new Vector3(0.5f / this.transform.localScale.x, 0.5f / this.transform.localScale.y, 0.5f / this.transform.localScale.z);
        infoGameObject.transform.localPosition = new Vector3(0, (this.transform.localScale.x - 0.5f) * 2.8f, 0);
    }

    protected override void OnCarCollision(Vector3 collisionPoint, float targetMess)
    {
        // The agent is stopped and disabled so physics can push the car. FixedUpdate turns it back
        // on.
        navMeshAgent.speed = 0;
        navMeshAgent.acceleration = 0;
        navMeshAgent.angularSpeed = 0;
        navMeshAgent.enabled = false;
        base.OnCarCollision(collisionPoint, targetMess);
        // Positive infinity is the "no contact point" value, so no effect is spawned for it.
        if (!collisionPoint.Equals(Vector3.positiveInfinity))
        {
            if (carsController.CollisionEF(collisionPoint))
            {
                GameObject go = Instantiate(collisionPrefab, collisionPoint, Quaternion.identity);
                Destroy(go, 1);
            }
        }

        // A car that is not heavier than the other car may retreat. Range(0, 10) > 5 passes for 4
        // of 10 values, a 40% chance. In a two-car match with the player still alive, the car
        // keeps chasing instead.
        if (!(rb.mass > targetMess))
        {
            if (carsController.cars.Count == 2 && carsController.PlayerIsLive())
            {
                return;
            }
            if (Random.Range(0, 10) > 5)
            {
                target = null;
                targetPosition = RandomPointFromNavMesh(transform.position, 1);
            }
        }
    }

    public override void CarWillExit()
    {
        base.CarWillExit();
        navMeshAgent.enabled = false;
        infoGameObject.SetActive(false);
    }

    public override void Revive()
    {
        base.Revive();
        infoGameObject.SetActive(true);
    }

    private bool pathComplete()
    {
        // Arrival means a finite distance between 0 and 0.5 on a complete path. A distance of
        // exactly 0 does not count.
        float remainingDistance = navMeshAgent.remainingDistance;
        if (!remainingDistance.Equals(Mathf.Infinity) &&
            navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete &&
            remainingDistance > 0 &&
            remainingDistance < 0.5)
        {
            return true;
        }
        return false;
    }
}
