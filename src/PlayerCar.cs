/*
 * Drives the player's car and the main camera around it through the round's phases. Start applies
 * the saved upgrade levels, places the camera in the close waiting view and, in season mode, may
 * swap the flag sprite. In the lobby, Update pins the car and spins it unless it is being dragged.
 * While a revive is pending, a touch drag pans the camera and a placeholder ring that mark the
 * revive spot. BeginGame, Revive and DidDie move the camera between views. LateUpdate follows the
 * car with the offset that BeginGame or Revive computed, and FixedUpdate pushes the car along its
 * heading.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;

public class PlayerCar : Car
{
    [HeaderAttribute("相机距离玩家的距离")]
    public float cameraDistance = 40;
    [HeaderAttribute("相机倾斜角度")]
    public float cameraRotateX = 66;
    [HeaderAttribute("等待-相机距离玩家的距离")]
    public float waitingCameraDistance = 5;
    [HeaderAttribute("等待-相机倾斜角度")]
    public float waitingCameraRotateX = 34;
    [HeaderAttribute("玩家在竖直方向上的偏移量")]
    public float cameraOffset = -2;
    [HeaderAttribute("复活最大可移动范围")]
    public Vector2 maxReviveRange = new Vector2(20, 20);
    [HeaderAttribute("复活移动速度")]
    public float reviveMoveSpeed = 0.8f;
    [HeaderAttribute("角速度")]
    public float angularSpeed = 5;
    [HeaderAttribute("积分提示")]
    public GameObject killTipGameObject;
    [HeaderAttribute("箭头")]
    public GameObject arrowObj;
    [HeaderAttribute("信息组件")]
    public GameObject infoGameObject;
    [HeaderAttribute("国家组件")]
    public GameObject conutryGameObject;
    /// <summary>
    /// positiveInfinity marks that no touch point has been recorded yet, so the first touched frame
    /// only stores a point.
    /// </summary>
    Vector3 lastPoint = Vector3.positiveInfinity;
    Vector2 touchOffset = Vector2.zero;
    Vector3 world;
    Camera ca;
    /// <summary>
    /// Camera-to-car offset, set in BeginGame and Revive and applied each LateUpdate during play.
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// Revive-range marker; it exists only between DelayRevive and Revive.
    /// </summary>
    GameObject placeholderCar;
    float targetRotateY;
    /// <summary>
    /// Set while the player drags to rotate outside play; it stops the idle lobby spin.
    /// </summary>
    bool dragRotate = false;

    [HideInInspector]
    public Vector3 defaultRotate;

    /// <summary>
    /// Spawn point captured in Start; Update snaps the car back to it every frame while waiting.
    /// </summary>
    Vector3 StartPosition; //主角初始位置

    public bool fs_PlayerLock = false;//主角锁

    protected override void Start()
    {
        // Upgrades are applied before base.Start runs.
        StartPlayUp();

        Debug.Log("<color=red>主角重生初始化Start</color>");
        StartPosition = transform.position;

        base.Start();
        ca = Camera.main;
        safePositionPadding = 2;  // 与开场动画中的允许有差
        arrowObj.SetActive(false);
        //位于小车出生时的最后一个位置
        ca.transform.rotation = Quaternion.Euler(waitingCameraRotateX, 0, 0);
        // Horizontal distance back from the car for a camera at this tilt and height: tan(90 −
        // tilt) × height. With the defaults 34° and 5, tan 56° ≈ 1.48 gives about 7.4 units.
        float offsetX = Mathf.Tan((90 - ca.transform.rotation.eulerAngles.x) * Mathf.Deg2Rad) * waitingCameraDistance;
        ca.transform.position = new Vector3(transform.position.x, waitingCameraDistance, transform.position.z - offsetX - cameraOffset);

        SpriteRenderer infosr = conutryGameObject.GetComponent<SpriteRenderer>();
        Sprite countrysprite = null;
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            // The champion flag is shown only if the player took part last season, played at least
            // 20 games and their team matches the recorded result. It is also drawn at double
            // size.
            if (SaveManager.Instance.seasonLastResult != 0)//玩家参加了上个赛季
            {
                if (SaveManager.Instance.seasonLastPlayerGames >= 20)  //玩家上赛季的免费战斗次数达到了要求，继续开始下个赛季
                {

                    if (SaveManager.Instance.seasonLastTeam == SaveManager.Instance.seasonLastResult)//玩家胜利则去持杯动画
                    {
                        countrysprite = Resources.Load<Sprite>("UI/Guoqi/1000");
                        conutryGameObject.transform.localScale = new Vector3(2, 2, 2);//放大2倍
                        infosr.sprite = countrysprite;
                    }
                    else
                    {

                        Debug.Log("玩家上个赛季失败!!");
                    }
                    return;
                }
                //上个赛季参加的次数不够
                Debug.Log("上个赛季的对战次数不足" + SaveManager.Instance.seasonLastPlayerGames);
                return;
            }
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        // In the lobby (waiting) the car is pinned to its spawn point every frame.
        if (GameManager.Instance.gameState == GameState.GameStateWaiting)
        {
            // Done before base.Update, so any movement is undone every frame while waiting.
            transform.position = StartPosition;
        }

        if (fs_PlayerLock)
        {
            // Flattens the car onto y = 0 while the lock is on; the lock is set in the lobby and
            // cleared in play while the car is not dying.
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }

        base.Update();

        if (GameManager.Instance.gameState == GameState.GameStatePlaying && willDie == false)
        {
            fs_PlayerLock = false;
        }
        else if (GameManager.Instance.gameState == GameState.GameStateWaiting)
        {
            if (!dragRotate)
            {
                fs_PlayerLock = true;
                // 360 / 6 is 60 degrees per second, one full turn every six seconds.
                float fs_Angular = 360 / 6 * Time.deltaTime;
                transform.Rotate(0, fs_Angular, 0);
            }
        }

        if (waitingRevive)
        {

            Vector3 target = Vector3.zero;
            // Only the depth (z) of this screen point is used, as the depth for turning the touch
            // back into a world point.
            Vector3 player = ca.WorldToScreenPoint(GameManager.Instance.transform.position);
            bool touchMoved = false;
            if (Input.touchCount > 0)
            {
                Vector2 touchPosition = Input.GetTouch(0).position;
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    lastPoint = ca.transform.localPosition;
                    // The touch's distance from screen centre is subtracted on later frames, so
                    // the first touch acts as if it were at the centre and the pan does not jump.
                    touchOffset = new Vector2(touchPosition.x - Screen.width / 2, touchPosition.y - Screen.height / 2);
                }
                target = new Vector3(touchPosition.x, touchPosition.y, player.z);
                touchMoved = true;
            }
            if (touchMoved)
            {
                target = new Vector3(target.x - touchOffset.x, target.y - touchOffset.y, target.z);
                float offset = Mathf.Tan((90 - ca.transform.localEulerAngles.x) * Mathf.PI / 180) * cameraDistance;
                // The world point is shifted back by the camera's horizontal offset, so it tracks
                // the ground point the camera looks at.
                Vector3 currentPoint = ca.ScreenToWorldPoint(target) - new Vector3(0, 0, offset);
                if (!lastPoint.Equals(Vector3.positiveInfinity))
                {
                    float x = (currentPoint.x - lastPoint.x) * reviveMoveSpeed;
                    float z = (currentPoint.z - lastPoint.z) * reviveMoveSpeed;
                    Transform plane = carsController.mapBox.transform.parent.Find("Ocean").transform;
                    // Pan limits grow from 20 to 35 when the Ocean plane's x scale is 7 or more. A
                    // step that would take the camera past either limit is skipped entirely.
                    maxReviveRange = plane.localScale.x < 7 ? Vector2.one * 20 : Vector2.one * 35;
                    if (Mathf.Abs(ca.transform.position.x + x) < maxReviveRange.x && Mathf.Abs(ca.transform.position.z + z) < maxReviveRange.y)
                    {
                        float rateX = 0.8f;//摄像头移动速度的瓶颈
                        // Screen-up movement is boosted because the camera is tilted. With a 66°
                        // tilt: 0.8 + sin 24° × 3 ≈ 0.8 + 0.41 × 3 ≈ 2.02.
                        float rateZ = 0.8f + Mathf.Sin((90 - cameraRotateX) * Mathf.PI / 180) * 3;//摄像头移动速度的瓶颈
                        ca.transform.Translate(x * rateX, z * rateZ, 0);
                        // Translate works in the tilted camera's own axes, so its height is reset
                        // to cameraDistance after each step.
                        ca.transform.position = new Vector3(ca.transform.position.x, cameraDistance, ca.transform.position.z);
                        // The revive point is the ground spot the camera looks at, offset units
                        // ahead of it in z; the placeholder ring sits on that spot just above the
                        // ground.
                        revivePosition = new Vector3(ca.transform.position.x, 0, ca.transform.position.z + offset);
                        if (placeholderCar != null)
                        {
                            placeholderCar.transform.position = new Vector3(ca.transform.position.x, 0.1f, ca.transform.position.z + offset);
                        }

                    }
                }
                // Updated on every touched frame, so each step moves by the change since the last
                // frame.
                lastPoint = currentPoint;
            }
        }

        if (placeholderCar != null)
        {
            placeholderCar.transform.Rotate(0f, 100f * Time.deltaTime, 0f);
        }
    }

    private void FixedUpdate()
    {
        // A dying car runs Car_Test instead of being driven.
        if (willDie)
        {
            Car_Test();
            return;
        }
        // Once the player has won, the car is no longer driven.
        if (carsController.Victory())
            return;
        if (GameManager.Instance.gameState != GameState.GameStatePlaying)
            return;

        if (disableAuto == false)
        {
            // Velocity is set outright each physics step from the yaw and currentSpeed, replacing
            // whatever collisions added.
            rb.velocity = Util.GetForceByAngles(transform.rotation.eulerAngles.y, currentSpeed);
        }
        else
        {
            Car_Test();
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // The camera follows only in play and while alive; otherwise the views set by DelayRevive
        // and DidDie are left alone.
        if (!willDie && GameManager.Instance.gameState == GameState.GameStatePlaying)
            ca.transform.position = transform.position + offset;

        // The kill tip cancels the car's yaw and takes the camera's tilt, so it faces the camera
        // whichever way the car turns.
        killTipGameObject.transform.localRotation = Quaternion.Euler(ca.transform.rotation.eulerAngles.x, -transform.rotation.eulerAngles.y, 0);
        float scale = 0.05f;
        // Dividing by the car's scale keeps the tip's size fixed. For example, a car at scale 2
        // gives the tip a local scale of 0.025.
        killTipGameObject.transform.localScale = new Vector3(scale / transform.localScale.x, scale / transform.localScale.y, scale / transform.localScale.z);
    }

    public override void BeginGame()
    {
        base.BeginGame();
        targetRotateY = transform.rotation.eulerAngles.y;
        // A fresh info item is made after base.BeginGame; CarsController.GameBegin reads it
        // afterward into carInfoList.
        carInfoItem = new CarInfoItem();
        carInfoItem.Name = SaveManager.Instance.playerName;
        carInfoItem.Country = GameManager.Instance.PlayerCountryCode;
        carInfoItem.isPlayer = true;
        arrowObj.SetActive(true);
        transform.DORotate(defaultRotate, 0.5f);

        float angleX = cameraRotateX;
        ca.transform.DORotate(new Vector3(angleX, 0, 0), 2).SetEase(Ease.OutCirc);

        float offsetX = Mathf.Tan((90 - angleX) * Mathf.Deg2Rad) * cameraDistance;
        Vector3 target = new Vector3(transform.position.x, cameraDistance, transform.position.z - offsetX - cameraOffset);
        ca.transform.DOMove(target, 2).SetEase(Ease.OutCirc);
        // offset comes from the tween's end point at once, not from the camera's current place.
        offset = target - transform.position;
    }

    protected override void AddScore(int targetKillNumber, Car targetCar)
    {
        base.AddScore(targetKillNumber, targetCar);
        // Stopping the earlier hide routine by name means the tip stays up for two seconds after
        // the latest score, not the first.
        StopCoroutine("DelayHiddenTip");
        string killString = "";
        // Only arena and normal modes show "+1"; the other modes show the tip with empty text.
        if (GameManager.Instance.gameMode == GameMode.GameModeArena1 || GameManager.Instance.gameMode == GameMode.GameModeNormal)
        {
            killString = "+1";
            Debug.Log("出现");
        }
        else if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            killString = "";
        }
        else
        {
            killString = "";

        }
        killTipGameObject.GetComponent<TextMesh>().text = killString;
        killTipGameObject.SetActive(true);
        carsController.killCarInfoList.Add(targetCar.carInfoItem);
        StartCoroutine("DelayHiddenTip");
    }

    protected override void OnCarCollision(Vector3 collisionPoint, float targetMess)
    {
        base.OnCarCollision(collisionPoint, targetMess);
        if (SaveManager.Instance.disableShake == false)
        {
            NativeBridge.Virbration(100);
        }
    }

    IEnumerator DelayHiddenTip()
    {
        yield return new WaitForSeconds(2);
        killTipGameObject.SetActive(false);
    }

    public override void CarWillExit()
    {
        base.CarWillExit();
        // The killer's name is stored on CarsController for later use; it stays null if no killer
        // was recorded.
        carsController.killerName = killerCarInfoItem == null ? null : killerCarInfoItem.Name;
        if (SaveManager.Instance.disableShake == false)
        {
            NativeBridge.Virbration(250);
        }
    }

    public void ChangePalyerCarModel()
    {
        carModelID = SaveManager.Instance.playerCarID;
        CreateCarModel();
    }
    //切换角色皮肤
    public void ChangePalyerCarSkin(bool next)
    {
        // Moves through the saved model ID, wrapping within 1..carModelCount. With 10 models, next
        // from 10 gives 1 and previous from 1 gives 10. The choice is saved before the model is
        // rebuilt.
        int newID = SaveManager.Instance.playerCarID;
        if (next)
        {
            newID += 1;
        }
        else
        {
            newID -= 1;
        }

        if (newID > GameConfig.carModelCount)
            newID = 1;
        else if (newID < 1)
            newID = GameConfig.carModelCount;

        SaveManager.Instance.SavePlayerCarID(newID);
        carModelID = newID;

        CreateCarModel();
    }



    public void DoRotate(Vector3 direction)
    {
        // A drag with an exactly zero y component is ignored, which avoids dividing by zero below.
        if (direction.y.Equals(0f))
            return;
        // Turns the drag into a yaw with up at 0° and right at 90°. For example, (1, 1) gives 45°,
        // and (1, −1) gives −45° + 180° = 135°.
        float angle = Mathf.Atan(direction.x / direction.y) * 180 / Mathf.PI;
        if (direction.y < 0)
            angle += 180;
        transform.rotation = Quaternion.Euler(0, angle, 0);
        if (GameManager.Instance.gameState != GameState.GameStatePlaying)
        {
            // A rotation outside play suspends the lobby spin until DoRotateEnd.
            dragRotate = true;
        }

    }
    public void DoRotateEnd()
    {
        dragRotate = false;
    }
    public override void DelayRevive()
    {
        base.DelayRevive();
        UIManager.Instance.ShowReviveTime();
        // The camera is snapped, with no tween, above a random revive point at play tilt. The
        // Update drag then moves on from here.
        revivePosition = RandomRevivePosition();
        float angleX = cameraRotateX;
        float distance = cameraDistance;
        Vector3 target = new Vector3(revivePosition.x, distance, revivePosition.z);
        float offsetX = Mathf.Tan((90 - angleX) * Mathf.PI / 180) * distance;
        ca.transform.rotation = Quaternion.Euler(angleX, 0, 0);
        ca.transform.position = target - new Vector3(0, 0, offsetX);
        placeholderCar = Instantiate(Resources.Load<GameObject>("Prefab/Game/ReviveRange"));
        placeholderCar.transform.position = new Vector3(revivePosition.x, 0.1f, revivePosition.z);
        // The ring's scale follows reviveSkillRange; at 20 it has its prefab size.
        placeholderCar.transform.localScale = new Vector3(reviveSkillRange / 20, 1, reviveSkillRange / 20);
        // The score is reset when the player waits to revive.
        scoreNumber = 0;
    }

    /// <summary>
    /// 玩家装备升级
    /// </summary>
    /// <param name="fs_up"></param>
    public void PlayerUp(Up fs_up)
    {
        switch (fs_up)
        {
            case Up.devEngineLevel:
                if (SaveManager.Instance.devEngineLevel < 20)
                {
                    // Engine speed starts at 6.4 and grows by level / 30 below level 20, and by
                    // level / 20 from 20 on.
                    speed = 6.4f + SaveManager.Instance.devEngineLevel / 30;
                }
                else
                {
                    speed = 6.4f + SaveManager.Instance.devEngineLevel / 20;
                }
                break;
            case Up.devTireLevel:
                devTireSpeed = SaveManager.Instance.devTireLevel / 10;
                break;
            case Up.devArmorLevel:
                // Higher armour lowers collisionSpeed from 11 by level / 10.
                collisionSpeed = 11 - SaveManager.Instance.devArmorLevel / 10;
                break;
        }
    }

    /// <summary>
    /// AI装备升级
    /// </summary>
    public static void fs_AiUp(GameObject Ai_Game)
    {
        // Each successful call uses up one of GameManager.AiCount. Nothing changes unless at least
        // one of the player's upgrade levels is 10 or more.
        if (GameManager.Instance.AiCount > 0)
        {
            if (SaveManager.Instance.devEngineLevel >= 10 || SaveManager.Instance.devArmorLevel >= 10 || SaveManager.Instance.devTireLevel >= 10)
            {
                Car Ai_Car = null;
                if (Ai_Game.GetComponent<AICar>())
                {
                    Ai_Car = Ai_Game.GetComponent<AICar>();
                }
                // Range(0, 100) gives 0–99, so values above 50 (51–99) give a 49% chance of engine
                // and armour and a 51% chance of tyres.
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    // AI stats are drawn around the player's levels and clamped: speed to 6.4–15,
                    // collisionSpeed to 4–6 and tyre speed to 0–3.
                    Ai_Car.speed = Mathf.Clamp(6.4f + UnityEngine.Random.Range(SaveManager.Instance.devEngineLevel - 2, SaveManager.Instance.devEngineLevel + 2) / 10, 6.4f, 15f);
                    Ai_Car.collisionSpeed = Mathf.Clamp(9 - UnityEngine.Random.Range(SaveManager.Instance.devArmorLevel - 2, SaveManager.Instance.devArmorLevel + 2) / 10, 4, 6);
                }
                else
                {
                    Ai_Car.devTireSpeed = Mathf.Clamp(UnityEngine.Random.Range(SaveManager.Instance.devTireLevel - 2, SaveManager.Instance.devTireLevel + 2) / 10, 0, 3);
                }
                Debug.Log("ai升级" + Ai_Game.name);
                GameManager.Instance.AiCount--;
            }
        }
    }

    /// <summary>
    /// 开始时给予玩家干预
    /// </summary>
    public void StartPlayUp()
    {
        PlayerUp(Up.devArmorLevel);
        PlayerUp(Up.devEngineLevel);
        PlayerUp(Up.devTireLevel);
    }

    public override void Revive()
    {
        base.Revive();
        // Only a revive after DelayRevive has a placeholder. The camera is then snapped back to
        // the play view over the car, offset is recomputed and the marker is removed.
        if (placeholderCar != null)
        {
            float angleX = cameraRotateX;
            ca.transform.DORotate(new Vector3(angleX, 0, 0), 0f).SetEase(Ease.OutCirc);
            float offsetX = Mathf.Tan((90 - angleX) * Mathf.Deg2Rad) * cameraDistance;
            Vector3 target = new Vector3(transform.position.x, cameraDistance, transform.position.z - offsetX - cameraOffset);
            ca.transform.DOMove(target, 0f).SetEase(Ease.OutCirc);
            offset = target - transform.position;
            Destroy(placeholderCar);
        }
    }

    public override void DidDie()
    {
        base.DidDie();
        float angleX = cameraRotateX;
        int distance = 35;
        ca.transform.DORotate(new Vector3(angleX, 0, 0), 1.5f).SetEase(Ease.OutCirc);
        float offsetX = Mathf.Tan((90 - angleX) * Mathf.Deg2Rad) * distance;
        // After death the camera eases over 1.5 s to a fixed view over the world origin at height
        // 35, not over the car.
        Vector3 target = new Vector3(0, distance, -offsetX - cameraOffset);
        ca.transform.DOMove(target, 1.5f).SetEase(Ease.OutCirc);
    }
}
