/*
 * Drives one bumper car in a Unity arena. It builds the car's visuals, animates the wheels and
 * tail effects each frame, and turns car-to-car contacts into impulse pushes whose strength
 * depends on whether a car was hit at the tail. Touching an ocean or magma trigger reports the
 * death to CarsController, while CarExit calls CarWillExit when the car leaves the map; that
 * credits the last car that hit it and makes its body collider a trigger. DelayRevive schedules
 * Revive, which places the car on a NavMesh point, restores the life flags and knocks nearby cars
 * away. Each kill grows the killer's scale and mass through AddScore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class Car : MonoBehaviour
{
    [Header("车")]
    public GameObject carPrefab;
    [Header("碰碰车速度")]
    public float speed = 7f;
    [Header("复活技能范围")]
    public float reviveSkillRange = 15f;
    [Header("碰撞粒子")]
    public GameObject collisionPrefab;
    [Header("死亡粒子(海洋)")]
    public GameObject diePrefab;
    [Header("死亡粒子(岩浆)")]
    public GameObject dieMagmaPrefab;
    [Header("尾巴粒子")]
    public GameObject tailPrefab;
    [Header("尾灯")]
    public GameObject lightPrefab;
    [Header("碰撞速度")]
    public float collisionSpeed = 6f;
    [Header("每一次杀敌的放大倍数")]
    public float scaleRate = 0.1f;
    [Header("每一次杀敌的质量倍数")]
    public float messRate = 0.05f;
    [Header("尾部加速角度")]
    public float accelerationAngle = 45f;
    [Header("尾部加速倍数")]
    public float accelerationRate = 1.6f;
    [Header("胜利预制体")]
    public GameObject winPrefab;
    [Header("随机点范围")]
    public float positionRange = 10f;
    [Header("加速粒子")]
    public GameObject acceleratePrefab;
    [Header("复活粒子")]
    public GameObject revivePrefab;
    [Header("装甲速度")]
    public float devTireSpeed;
    /// <summary>
    /// Positive infinity marks "no revive point chosen". Revive then picks a random point; any
    /// other stored value is kept and checked against the NavMesh. Revive sets the marker again
    /// once its tween ends.
    /// </summary>
    protected Vector3 revivePosition = Vector3.positiveInfinity;
    [HideInInspector]
    public int carModelID = 1;
    [HideInInspector]
    public float safePositionPadding = 0f;
    [HideInInspector]
    public GameObject lastCollisionCar;
    [HideInInspector]
    public CarsController carsController;
    [HideInInspector]
    public CarInfoItem carInfoItem;
    [HideInInspector]
    public CarInfoItem killerCarInfoItem;
    [HideInInspector]
    public int leftLife;
    protected Rigidbody rb;
    /// <summary>
    /// Set true while a collision or revive-skill push plays out and cleared by resumeAuto; this
    /// class only writes it.
    /// </summary>
    protected bool disableAuto = false;
    /// <summary>
    /// willDie starts in CarWillExit and died starts when a death trigger is reported. Each guards
    /// its own step from running twice in one life, and Revive clears both.
    /// </summary>
    protected bool willDie = false;
    protected bool died = false;
    protected float dieTimeOff = 0;
    protected GameObject car;
    protected GameObject carModel;
    protected GameObject carBody;
    protected GameObject carTailEF1;
    protected GameObject carTailEF2;
    protected GameObject carCrown;
    protected GameObject carCollider;
    protected Transform carExit;
    protected Transform ownerLight;
    /// <summary>
    /// Revive drops this to zero and Update raises it by 2 per second until it reaches speed, so
    /// with speed 7 recovery takes about 3.5 seconds.
    /// </summary>
    protected float currentSpeed;
    [HideInInspector]
    public int scoreNumber;
    Vector3 originLightPosition;
    Vector3 originLightRotate;
    public bool waitingRevive = false;
    private GameObject winObj;

    private Transform wheelRight1;
    private Transform wheelRight2;
    private Transform wheelLeft1;
    private Transform wheelLeft2;

    [HideInInspector]
    public GameSeasonRole gameSeasonRole = GameSeasonRole.Unknow;

    protected virtual void Start()
    {
        currentSpeed = speed;

        // Find yields null for a missing child, so the car prefab must provide children named
        // Collider, Exit and Car_Crown.
        car = Instantiate(carPrefab, transform);
        car.transform.localPosition = Vector3.zero;
        carCollider = car.transform.Find("Collider").gameObject;
        carExit = car.transform.Find("Exit");
        // Gives the exit trigger a reference back to this car so CarExit can call CarWillExit on
        // it.
        carExit.GetComponent<CarExit>().carObject = gameObject;

        CreateCarModel();

        carCrown = car.transform.Find("Car_Crown").gameObject;
        rb = GetComponent<Rigidbody>();
    }

    public void CreateCarModel()
    {
        // Destroying any earlier model lets this run again, for example after carModelID changes,
        // without stacking models.
        if (carModel != null)
        {
            Destroy(carModel);
        }

        // The path ends in carModelID, so ID 3 loads GTACar_3 from Resources; the model must
        // contain GTACar_02 and the four Car_Wheel children looked up below.
        GameObject carModelPrefab = Resources.Load<GameObject>("Prefab/Game/CarModel/GTACar_" + carModelID);
        carModel = Instantiate(carModelPrefab, car.transform);
        carModel.transform.localPosition = new Vector3(0, 0, 0);
        carModel.transform.localRotation = Quaternion.Euler(0, 180, 0);

        carBody = carModel.transform.Find("GTACar_02").gameObject;

        wheelRight1 = carModel.transform.Find("Car_Wheel_1");
        wheelRight2 = carModel.transform.Find("Car_Wheel_2");
        wheelLeft1 = carModel.transform.Find("Car_Wheel_3");
        wheelLeft2 = carModel.transform.Find("Car_Wheel_4");
    }

    public virtual void BeginGame()
    {

    }

    protected virtual void Update()
    {
        if (GameManager.Instance.gameState == GameState.GameStatePlaying || GameManager.Instance.gameState == GameState.GameStateResult)
        {
            //尾灯
            if (!willDie && carTailEF1 == null)
            {
                carTailEF1 = Instantiate(tailPrefab, car.transform);
                carTailEF1.transform.localPosition = new Vector3(-0.614f, 0.7f, -1.782f);
                carTailEF2 = Instantiate(tailPrefab, car.transform);
                carTailEF2.transform.localPosition = new Vector3(0.299f, 0.7f, -1.777f);
            }
        }

        // Once willDie is set the tail effects are destroyed, and the block above does not
        // recreate them until Revive clears willDie.
        if (carTailEF1 && willDie)
        {
            Destroy(carTailEF1);
            Destroy(carTailEF2);
        }

        if (!willDie && currentSpeed < speed)
        {
            currentSpeed += Time.deltaTime * 2f;
        }
        else if (willDie)
        {
            // While dying the car tumbles 60 degrees per second around all three axes, about 1
            // degree per frame at 60 frames per second.
            float tumbleAngle = 60 * Time.deltaTime;
            transform.Rotate(tumbleAngle, tumbleAngle, tumbleAngle);
        }

        if (GameManager.Instance.gameState == GameState.GameStatePlaying)
        {
            //轮动画
            float wheelAngle = currentSpeed * -60 * Time.deltaTime;
            // Wheel spin scales with currentSpeed: at 7, each wheel turns -420 degrees per second
            // about its local X axis.
            wheelRight1.Rotate(wheelAngle, 0, 0);
            wheelRight2.Rotate(wheelAngle, 0, 0);
            wheelLeft1.Rotate(wheelAngle, 0, 0);
            wheelLeft2.Rotate(wheelAngle, 0, 0);
        }
    }

    protected virtual void Car_Test()
    {
        // Only while dying does this give the body a straight-down velocity of 10; nothing in this
        // class calls it.
        if (willDie)
        {
            //初速度
            rb.velocity = new Vector3(0, -10f, 0);
        }
    }

    public void VictoryUpdate()
    {
        // The zeroed velocity plus a kinematic body keeps physics from moving the car any further.
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
    }

    protected virtual void LateUpdate()
    {


    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Car"))
        {
            // A car that is already leaving the map neither pushes nor is pushed here.
            if (collision.gameObject.GetComponent<Car>().GetWillDie()) return;

            //车体变大
            BodyLargenByCollision();

            // Stopping the running resumeAuto before restarting it below keeps disableAuto set for
            // a full 0.2 seconds after the latest hit. The string form lets StopCoroutine find the
            // coroutine that StartCoroutine started by name.
            StopCoroutine("resumeAuto");
            lastCollisionCar = collision.gameObject;
            float otherAngles = collision.gameObject.transform.localRotation.eulerAngles.y;
            float enemyMess = collision.gameObject.GetComponent<Rigidbody>().mass;
            // Effective mass adds a tenth of devTireSpeed to this car's mass. Mass 1.35 gives 1.35
            // with devTireSpeed 0 and 1.85 with devTireSpeed 5.
            float targetMess = rb.mass * 1 + (devTireSpeed / 10);

            //碰撞点
            bool thisCollision = false;
            bool enemyCollision = false;
            Vector3 collisionPoint = Vector3.zero;
            // With no contact points the point stays zero and neither tail test runs, so the
            // general case below applies.
            if (collision.contacts.Length != 0)
            {
                ContactPoint contact = collision.contacts[0];
                collisionPoint = contact.point;
                thisCollision = CollisionAtTail(transform, collisionPoint);
                enemyCollision = CollisionAtTail(collision.gameObject.transform, collisionPoint);
            }

            disableAuto = true;
            // The hook gets the contact point raised to height 1. The velocity is zeroed
            // afterwards so the impulse below alone sets the new motion.
            OnCarCollision(new Vector3(collisionPoint.x, 1, collisionPoint.z), targetMess);

            rb.velocity = Vector3.zero;
            if (thisCollision)
            {
                // The car was struck at its own tail, so it gets the boosted push along the other
                // car's yaw. Effective mass 1.35 gives 6 * (1.6 + 0.35) * 1.35 = 15.8, against 6 *
                // 1.6 = 9.6 at mass 1.
                Vector3 force = Util.GetForceByAngles(otherAngles, collisionSpeed * (accelerationRate + (targetMess - 1)) * targetMess);
                rb.AddForce(force, ForceMode.Impulse);
            }
            else if (enemyCollision)
            {
                // This car hit the other's tail and recoils along its own yaw plus 180, so facing
                // 30 gives 210. An enemy mass of 1.2 gives an impulse of 1.2 * 6 = 7.2.
                Vector3 force = Util.GetForceByAngles(180f + transform.rotation.eulerAngles.y, enemyMess * collisionSpeed);
                rb.AddForce(force, ForceMode.Impulse);
            }
            else
            {
                Transform target = collision.gameObject.transform;
                float angleDiff = Util.GetMinAngleByAngles(transform.rotation.eulerAngles.y, target.rotation.eulerAngles.y);

                //如果两车角度相差过小,按车与车之间的碰撞计算方向
                float maxAngleDiff = 20;
                // Cars whose yaws differ by under 20 degrees, or by more than 160, are pushed
                // along the line from the other car's centre to this one. A difference of 170
                // qualifies; 90 does not.
                if (angleDiff < maxAngleDiff || angleDiff > 180 - maxAngleDiff)
                {
                    otherAngles = Quaternion.LookRotation(new Vector3(transform.position.x - target.position.x, 0, transform.position.z - target.position.z)).eulerAngles.y;
                }

                // By operator precedence only the devTireSpeed term scales with enemyMess, so with
                // devTireSpeed 0 the strength is 6 for any mass.
                Vector3 force = Util.GetForceByAngles(otherAngles, collisionSpeed * 1f + (devTireSpeed / 10) * enemyMess);
                rb.AddForce(force, ForceMode.Impulse);
            }
            StartCoroutine("resumeAuto");
        }
    }

    private bool CollisionAtTail(Transform t, Vector3 collisionPoint)
    {
        Vector3 position = t.position;

        // The atan bearing of the contact relative to t stays within -90 to 90, so it gives the
        // axis the contact lies on but not the side.
        float angle = Mathf.Atan((collisionPoint.x - position.x) / (collisionPoint.z - position.z)) * 180 / 3.1415926f;
        Quaternion collisionRotation = Quaternion.LookRotation(new Vector3(collisionPoint.x - position.x, 0, collisionPoint.z - position.z));
        float collisionAngle = Mathf.Abs(collisionRotation.eulerAngles.y - t.rotation.eulerAngles.y);

        // The contact counts as behind when its direction differs from t's yaw by between 90 and
        // 270 degrees. Heading 0 with the contact straight behind gives a LookRotation yaw of 180.
        bool yesTail = collisionAngle > 90 && collisionAngle < 270;
        // The bearing minus the heading is folded modulo 180, so contacts near the car's long axis
        // land near 0 or 180. With accelerationAngle 45 they pass below 45 or above 135. Straight
        // behind at heading 0 gives atan 0, so localAngle 0 and the method returns true.
        float localAngle = Mathf.Abs((angle - t.rotation.eulerAngles.y) % 180);
        if (yesTail)
        {
            if (localAngle < accelerationAngle || localAngle > (180 - accelerationAngle))
            {
                return true;
            }
        }
        return false;
    }

    private void BodyLargenByCollision()
    {
    }

    private IEnumerator resumeAuto()
    {
        // A dying car gets disableAuto cleared after one frame; otherwise it waits 0.2 seconds.
        if (willDie)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
        }
        disableAuto = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("OceanDie") || other.CompareTag("OceanDieMagma"))
        {
            // Several trigger contacts can fire, but died makes CarDie report only once per life.
            if (!died)
            {
                died = true;
                carsController.CarDie(this.gameObject);
            }
        }
    }

    public virtual void DelayRevive()
    {
        // Season mode leaves waitingRevive false. In either mode Revive runs
        // GameConfig.revivingTime minus one second later, so 3 gives 2 seconds.
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason) {
            waitingRevive = false;
        } else {
            waitingRevive = true;
        }
        Invoke("Revive", GameConfig.revivingTime - 1);
    }

    // 重生
    public virtual void Revive()
    {
        // needTestPosition is true only when a point was already stored. Only then can a point off
        // the NavMesh end in CarWillExit instead of a revive.
        bool needTestPosition = false;
        //随机复活点
        if (revivePosition.Equals(Vector3.positiveInfinity))
        {
            revivePosition = RandomRevivePosition();
        }
        else
        {
            needTestPosition = true;
        }

        // Season mode negates the yaw, shrinks the car to half scale over 0.5 s and resets its
        // mass to 1. Other modes snap to the point and raise the model 5 units. The model then
        // blinks through zero-duration scale steps 0.1 s apart.
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason) {
            transform.localEulerAngles = new Vector3(0, -transform.localEulerAngles.y, 0);
            transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f);
            rb.mass = 1;
        } else {
            //宏:1复活位移复位特效
            transform.DOKill();
            transform.position = revivePosition;
            carModel.transform.DOKill();
            carModel.transform.localPosition = new Vector3(0, 5, 0);
            carModel.transform.DOScale(Vector3.zero, 0f).SetDelay(0.1f).OnComplete(() => {
                carModel.transform.DOScale(Vector3.one, 0f).SetDelay(0.1f).OnComplete(() => {
                    carModel.transform.DOScale(Vector3.zero, 0f).SetDelay(0.1f).OnComplete(() => {
                        carModel.transform.DOScale(Vector3.one, 0f).SetDelay(0.1f).OnComplete(() => {});
                    });
                });
            });
        }

        // The model settles onto the car over 0.5 s. Only after that does the body collider become
        // solid again and the point get checked within 0.5 units of the NavMesh.
        carModel.transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.InQuint).OnComplete(() =>
        {
            carCollider.transform.Find("Body").GetComponent<CapsuleCollider>().isTrigger = false;
            //宏:复活位置合法
            NavMeshHit hit;
            bool sample = NavMesh.SamplePosition(revivePosition, out hit, 0.5f, NavMesh.AllAreas);
            if (needTestPosition && !sample)
            {
                CarWillExit();
            }
            else
            {
                // The revive effect appears only while carsController.GameOver() is false and
                // lasts 0.5 s.
                if (!carsController.GameOver())
                {
                    GameObject reviveEffect = Instantiate(revivePrefab, transform);
                    reviveEffect.transform.localPosition = Vector3.zero;
                    Destroy(reviveEffect, 0.5f);
                }

                ReviveSkill();
            }
            // The reset has to happen inside the callback, because the callback still reads
            // revivePosition; the lines below run straight away, half a second earlier.
            revivePosition = Vector3.positiveInfinity;
        });
        waitingRevive = false;
        leftLife--;

        // The root moves to the revive point in every mode. Speed is zeroed so Update ramps it
        // back up.
        transform.position = revivePosition;
        rb.velocity = Vector3.zero;

        currentSpeed = 0;

        killerCarInfoItem = null;
        lastCollisionCar = null;

        // Clearing both flags re-enables the tail effects, the death trigger and CarWillExit for
        // the new life.
        willDie = false;
        died = false;
    }

    //复活技能
    private void ReviveSkill()
    {
        // Each other live car inside reviveSkillRange is pushed away. Squared distances are
        // compared, so the default 15 means under 225.
        List<GameObject> aliveCars = carsController.LiveCar();
        foreach (GameObject obj in aliveCars)
        {
            if (obj == gameObject) continue;
            Vector3 myPosition = transform.position;
            if ((obj.transform.position - myPosition).sqrMagnitude < reviveSkillRange * reviveSkillRange)
            {
                obj.GetComponent<Car>().BeReviveSkillHit(gameObject);
            }
        }
    }

    private void BeReviveSkillHit(GameObject targetCar)
    {
        //车体变大
        BodyLargenByCollision();

        StopCoroutine("resumeAuto");
        lastCollisionCar = targetCar;
        disableAuto = true;
        rb.velocity = Vector3.zero;
        // Positive infinity passes no contact point to the hook. The push runs from the reviving
        // car toward this one, with tail-hit strength at this car's own mass.
        OnCarCollision(Vector3.positiveInfinity, rb.mass);
        Vector3 targetPosition = transform.position;
        Vector3 originPosition = targetCar.transform.position;
        Quaternion apRotation = Quaternion.LookRotation(new Vector3(targetPosition.x - originPosition.x, 0, targetPosition.z - originPosition.z));
        float targetAngles = apRotation.eulerAngles.y;
        float targetMess = rb.mass;
        Vector3 force = Util.GetForceByAngles(targetAngles, collisionSpeed * (accelerationRate + (targetMess - 1)) * targetMess);
        rb.AddForce(force, ForceMode.Impulse);
        StartCoroutine("resumeAuto");
    }

    protected Vector3 RandomRevivePosition()
    {
        Vector3 randomPosition = Vector3.zero;
        Vector3 currentPosition = new Vector3(transform.position.x, 0, transform.position.z);
        // Up to 100 candidates are tried, and a candidate within squared distance 2 of another car
        // is rejected. If none passes, the last candidate is returned anyway.
        for (int i = 0; i < 100; i++)
        {
            randomPosition = RandomPointFromNavMesh(currentPosition, safePositionPadding);
            bool isSafePosition = true;
            foreach (GameObject car in carsController.cars)
            {
                if (car == this.gameObject) continue;
                if ((new Vector3(car.transform.position.x, 0, car.transform.position.z) - randomPosition).sqrMagnitude < 2f)
                {
                    isSafePosition = false;
                    break;
                }
            }
            if (isSafePosition)
                break;
        }
        return randomPosition;
    }

    //安全点复活专用
    protected Vector3 RandomPointFromNavMesh(Vector3 center, float positionOff = 1f)
    {
        // On each try, the NavMesh point is kept only if raycasts of length positionOff to the
        // left, right, back and front hit no NavMesh edge. safePositionPadding defaults to 0,
        // which skips those raycasts.
        for (int i = 0; i < 100; i++)
        {
            Vector3 randomPosition = Vector3.zero;
            if (RandomPoint(center, positionRange, out randomPosition))
            {
                if (positionOff > 0)
                {
                    NavMeshHit navMeshHit;
                    Vector3 positionL = new Vector3(randomPosition.x - positionOff, randomPosition.y, randomPosition.z);
                    NavMesh.Raycast(randomPosition, positionL, out navMeshHit, 1);
                    if (navMeshHit.hit)
                    {
                        continue;
                    }

                    Vector3 positionR = new Vector3(randomPosition.x + positionOff, randomPosition.y, randomPosition.z);
                    NavMesh.Raycast(randomPosition, positionR, out navMeshHit, 1);
                    if (navMeshHit.hit)
                    {
                        continue;
                    }

                    Vector3 positionB = new Vector3(randomPosition.x, randomPosition.y, randomPosition.z - positionOff);
                    NavMesh.Raycast(randomPosition, positionB, out navMeshHit, 1);
                    if (navMeshHit.hit)
                    {
                        continue;
                    }

                    Vector3 positionF = new Vector3(randomPosition.x, randomPosition.y, randomPosition.z + positionOff);
                    NavMesh.Raycast(randomPosition, positionF, out navMeshHit, 1);
                    if (navMeshHit.hit)
                    {
                        continue;
                    }
                }
                
                return randomPosition;
            } 
            else
            {
                // When RandomPoint finds nothing in its 300 samples, its zero vector is passed
                // straight back.
                return randomPosition;
            }
        }
        return Vector3.zero;
    }

    protected virtual void OnCarCollision(Vector3 collisionPoint, float targetMess)
    {
    }

    public virtual void DidDie()
    {
    }

    public virtual void CarWillExit()
    {
        // Runs once per life; Revive clears willDie.
        if (willDie) return;
        willDie = true;

        if (lastCollisionCar != null)
        {
            // The killer earns the victim's score plus one: a victim with 4 gives 5 points, one
            // kill and a timestamp. No points go to a killer that is itself leaving.
            Car targetCar = lastCollisionCar.GetComponent<Car>();
            killerCarInfoItem = targetCar.carInfoItem;
            if (!targetCar.GetWillDie())
            {
                int targetKillNumber = scoreNumber + 1;
                targetCar.scoreNumber += targetKillNumber;
                targetCar.carInfoItem.killed += 1;
                targetCar.carInfoItem.lastUpdateKillTime = System.DateTime.Now;
                targetCar.AddScore(targetKillNumber, this);
            }
        }

        // In Season mode the leaving car's role decides which team gains a point.
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            if (gameSeasonRole == GameSeasonRole.Cop)
            {
                SeasonUI.Instance.AddMobsterScore();
            }
            else
            {
                SeasonUI.Instance.AddCopScore();
            }
        }

        // A trigger body no longer blocks other cars, so the car can fall out; Revive makes the
        // body solid again.
        carCollider.transform.Find("Body").GetComponent<CapsuleCollider>().isTrigger = true;
    }

    public bool GetWillDie()
    {
        return willDie;
    }

    private bool RandomPoint(Vector3 center, float r, out Vector3 result)
    {
        for (int i = 0; i < 300; i++)
        {
            // A point is accepted if it lies within 1 unit of the NavMesh, and the result is
            // snapped onto the mesh.
            Vector3 randomPoint = center + Random.insideUnitSphere * r;
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }
        result = Vector3.zero;
        return false;
    }

    protected virtual void AddScore(int targetKillNumber, Car targetCar)
    {
        // Arena1 never grows the car. In Season mode kills of the same role and scores above the
        // cap are ignored. The cap comes from GameConfig unless a positive server value has been
        // loaded.
        if (GameManager.Instance.gameMode == GameMode.GameModeArena1)
        {
            return;
        }

        else if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            if (gameSeasonRole == targetCar.gameSeasonRole) {
                return ;
            }
            int seasonScaleSize = GameConfig.seasonScaleSize;
            if (AdServer.adConfigGetAlready)
            {
                int seasonScaleSizeFromServer = int.Parse(AdServer.adConf.seasonScaleSize);
                if (seasonScaleSizeFromServer > 0)
                {
                    seasonScaleSize = seasonScaleSizeFromServer;
                }
            }
            if (scoreNumber > seasonScaleSize ) {
                //优化数量上限
                return ;
            }
        }

        // scoreNumber already includes this kill. A score of 7 gives scale 0.5 + 0.7 = 1.2 and
        // mass 1 + 7 * 0.05 = 1.35.
        float targetSkillScale = 0.5f + (scoreNumber * scaleRate);
        transform.DOScale(new Vector3(targetSkillScale, targetSkillScale, targetSkillScale), 0.5f);

        Transform car_body = carBody.transform;
        car_body.DOKill();
        car_body.DOScale( Vector3.one * 1.2f, 0.15f).OnComplete(() => {
            car_body.DOScale(Vector3.one, 0.15f);
        });

        // The exit trigger's Y scale shrinks as the car grows, down to 0.5: scale 0.9 gives 0.667,
        // and 1.2 gives 0.5.
        carExit.localScale = new Vector3(1, Mathf.Max(0.6f / targetSkillScale, 0.5f), 1);

        rb.mass = 1 + scoreNumber * messRate;

        Transform model = carModel.transform;
        // DOKill drops any running punch so the new one starts from the current scale.
        model.DOKill();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(model.DOScale( Vector3.one * 1.25f, 0.28f));
        sequence.Append(model.DOScale( Vector3.one, 0.18f));

    }
}
